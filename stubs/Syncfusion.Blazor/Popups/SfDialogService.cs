// Stands in for Syncfusion's Blazor components (paid, not served): SfDialogService, which shows
// an alert through the SfDialogProvider on the page and completes when the user presses OK.
// With no provider on the page nothing can show it, and the call completes at once.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Popups
{
    public class SfDialogService
    {
        private readonly List<DialogRequest> open = new List<DialogRequest>();

        internal event Action Changed;

        internal IReadOnlyList<DialogRequest> Open => open;

        public Task AlertAsync(string content, string title = null)
        {
            if (Changed == null)
                return Task.CompletedTask;
            DialogRequest request = new DialogRequest(content, title);
            open.Add(request);
            Changed();
            return request.Closed.Task;
        }

        internal void Close(DialogRequest request)
        {
            open.Remove(request);
            request.Closed.TrySetResult();
            Changed?.Invoke();
        }

        internal sealed class DialogRequest
        {
            internal DialogRequest(string content, string title)
            {
                Content = content;
                Title = title;
            }

            internal string Content { get; }

            internal string Title { get; }

            internal TaskCompletionSource Closed { get; } = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        }
    }

    /// <summary>Shows the dialogs the page's SfDialogService opens, each with an OK button.</summary>
    public class SfDialogProvider : ComponentBase, IDisposable
    {
        [Inject]
        private SfDialogService Service { get; set; }

        protected override void OnInitialized()
        {
            Service.Changed += OnChanged;
        }

        private void OnChanged()
        {
            _ = InvokeAsync(StateHasChanged);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            foreach (SfDialogService.DialogRequest request in Service.Open.ToList())
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "e-dialog");
                builder.AddAttribute(2, "role", "dialog");
                if (!string.IsNullOrEmpty(request.Title))
                {
                    builder.OpenElement(3, "div");
                    builder.AddAttribute(4, "class", "e-dlg-header");
                    builder.AddContent(5, request.Title);
                    builder.CloseElement();
                }
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "e-dlg-content");
                builder.AddContent(8, request.Content);
                builder.CloseElement();
                builder.OpenElement(9, "button");
                builder.AddAttribute(10, "type", "button");
                builder.AddAttribute(11, "class", "e-btn e-primary");
                builder.AddAttribute(12, "onclick", EventCallback.Factory.Create(this, () => Service.Close(request)));
                builder.AddContent(13, "OK");
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        public void Dispose()
        {
            Service.Changed -= OnChanged;
        }
    }
}
