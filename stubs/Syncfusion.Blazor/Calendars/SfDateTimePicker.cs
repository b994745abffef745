// Stands in for Syncfusion's Blazor components (paid, not served): SfDateTimePicker as a plain
// text <input> showing Value in Format. Its change event parses the text (in Format first, then
// any date and time the current culture reads), sets Value and raises ValueChanged; clearing the
// text clears a nullable value.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Calendars
{
    public class SfDateTimePicker<TValue> : ComponentBase
    {
        private string invalidText;

        [Parameter]
        public TValue Value { get; set; }

        [Parameter]
        public EventCallback<TValue> ValueChanged { get; set; }

        [Parameter]
        public Expression<Func<TValue>> ValueExpression { get; set; }

        [Parameter]
        public string Format { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string text = invalidText;
            if (text == null && Value is DateTime date)
                text = string.IsNullOrEmpty(Format) ? date.ToString(CultureInfo.CurrentCulture) : date.ToString(Format, CultureInfo.CurrentCulture);

            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", "text");
            builder.AddAttribute(2, "class", invalidText == null ? "e-input e-datetimepicker" : "e-input e-datetimepicker e-error");
            builder.AddAttribute(3, "value", text);
            builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
            builder.CloseElement();
        }

        private async Task OnChangeAsync(ChangeEventArgs e)
        {
            string text = e.Value?.ToString()?.Trim() ?? string.Empty;
            DateTime parsed;
            if (text.Length == 0 && default(TValue) == null)
            {
                invalidText = null;
                Value = default;
            }
            else if ((!string.IsNullOrEmpty(Format) && DateTime.TryParseExact(text, Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed))
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed))
            {
                invalidText = null;
                Value = (TValue)(object)parsed;
            }
            else
            {
                // Text that reads as no date keeps the value and shows as an error.
                invalidText = text;
                return;
            }
            await ValueChanged.InvokeAsync(Value);
        }
    }
}
