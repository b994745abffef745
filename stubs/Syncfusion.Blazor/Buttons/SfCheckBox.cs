// Stands in for Syncfusion's Blazor components (paid, not served): SfCheckBox as a plain
// <input type="checkbox"> with its label; the change event sets Checked, raises CheckedChanged,
// then runs an onchange handler the caller passed.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Buttons
{
    public class SfCheckBox<TChecked> : ComponentBase
    {
        [Parameter]
        public TChecked Checked { get; set; }

        [Parameter]
        public EventCallback<TChecked> CheckedChanged { get; set; }

        [Parameter]
        public Expression<Func<TChecked>> CheckedExpression { get; set; }

        [Parameter]
        public string Label { get; set; }

        [Parameter]
        public string Name { get; set; }

        [Parameter]
        public bool Disabled { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> HtmlAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", "e-checkbox-wrapper");
            builder.OpenElement(2, "input");
            builder.AddMultipleAttributes(3, SfValue.Without(HtmlAttributes, "onchange"));
            builder.AddAttribute(4, "type", "checkbox");
            builder.AddAttribute(5, "name", Name);
            builder.AddAttribute(6, "checked", SfValue.IsOn(Checked));
            builder.AddAttribute(7, "disabled", Disabled);
            builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
            builder.CloseElement();
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "e-label");
            builder.AddContent(11, Label);
            builder.CloseElement();
            builder.CloseElement();
        }

        private async Task OnChangeAsync(ChangeEventArgs e)
        {
            Checked = SfValue.ConvertTo<TChecked>(SfValue.IsOn(e.Value));
            await CheckedChanged.InvokeAsync(Checked);
            await SfValue.InvokeAttribute(HtmlAttributes, "onchange", e);
        }
    }
}
