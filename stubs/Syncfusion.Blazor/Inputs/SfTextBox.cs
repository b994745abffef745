// Stands in for Syncfusion's Blazor components (paid, not served): SfTextBox as a plain <input>
// (a <textarea> when Multiline); the element's change event sets Value and raises ValueChanged.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Inputs
{
    public class SfTextBox : ComponentBase
    {
        [Parameter]
        public string Value { get; set; }

        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        [Parameter]
        public Expression<Func<string>> ValueExpression { get; set; }

        [Parameter]
        public string Placeholder { get; set; }

        [Parameter]
        public bool Enabled { get; set; } = true;

        [Parameter]
        public bool Multiline { get; set; }

        /// <summary>Other attributes, rendered on the element; an onchange handler runs after ValueChanged.</summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> HtmlAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, Multiline ? "textarea" : "input");
            builder.AddMultipleAttributes(1, SfValue.Without(HtmlAttributes, "onchange"));
            builder.AddAttribute(2, "class", "e-input e-textbox");
            if (!Multiline)
                builder.AddAttribute(3, "type", "text");
            builder.AddAttribute(4, "placeholder", Placeholder);
            builder.AddAttribute(5, "disabled", !Enabled);
            builder.AddAttribute(6, "value", Value);
            builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
            builder.CloseElement();
        }

        private async Task OnChangeAsync(ChangeEventArgs e)
        {
            Value = e.Value?.ToString();
            await ValueChanged.InvokeAsync(Value);
            await SfValue.InvokeAttribute(HtmlAttributes, "onchange", e);
        }
    }
}
