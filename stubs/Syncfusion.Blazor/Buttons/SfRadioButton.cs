// Stands in for Syncfusion's Blazor components (paid, not served): SfRadioButton as a plain
// <input type="radio"> with its label. It is checked while Checked equals its Value; its change
// event sets Checked to Value, raises CheckedChanged, then runs an onchange handler the caller passed.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Buttons
{
    public class SfRadioButton<TChecked> : ComponentBase
    {
        [Parameter]
        public TChecked Checked { get; set; }

        [Parameter]
        public EventCallback<TChecked> CheckedChanged { get; set; }

        [Parameter]
        public Expression<Func<TChecked>> CheckedExpression { get; set; }

        [Parameter]
        public Expression<Func<TChecked>> ValueExpression { get; set; }

        [Parameter]
        public string Value { get; set; }

        [Parameter]
        public string Label { get; set; }

        [Parameter]
        public string Name { get; set; }

        [Parameter]
        public string CssClass { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> HtmlAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", string.IsNullOrEmpty(CssClass) ? "e-radio-wrapper" : "e-radio-wrapper " + CssClass);
            builder.OpenElement(2, "input");
            builder.AddMultipleAttributes(3, SfValue.Without(HtmlAttributes, "onchange"));
            builder.AddAttribute(4, "type", "radio");
            builder.AddAttribute(5, "name", Name);
            builder.AddAttribute(6, "value", Value);
            builder.AddAttribute(7, "checked", Checked != null && SfValue.Key(Checked) == Value);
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
            Checked = SfValue.ConvertTo<TChecked>(Value);
            await CheckedChanged.InvokeAsync(Checked);
            await SfValue.InvokeAttribute(HtmlAttributes, "onchange", e);
        }
    }
}
