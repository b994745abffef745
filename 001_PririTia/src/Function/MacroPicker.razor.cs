/*
 * A routed Blazor page shows a checkbox list of entries taken from a popup window record and hands
 * the user's picks back to that record. OnInitialized builds a key from the current URI and, if
 * raldaDex.popupWindows holds that key, keeps the PopupWindow and its selected list. After the
 * first render, that list is copied into the observable Items bound to the SfListBox, and the busy
 * spinner is cleared. The buttons then open help, store SelectedItems in pw.selectedItems and
 * close the popup, or only close it. IsBusy makes clicks that arrive while a handler runs do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.DropDowns;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    [Route("/function/macropicker")]
    public class MacroPicker : ComponentBase
    {
        private string backUrlCode;
        /// <summary>
        /// The list box data source starts empty and is filled only after the first render, so the
        /// first render shows an empty list under the spinner.
        /// </summary>
        private ObservableCollection<string> Items { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Stays null until the list box raises ValueChanged; ListItems treats null as no
        /// selection.
        /// </summary>
        private string[] SelectedItems { get; set; }
        private bool busy = true;
        internal bool IsBusy
        {
            get => busy;
            // Raising PropertyChanged does not rerender the page, so callers follow this setter
            // with StateHasChanged.
            set { busy = value; OnPropertyChanged(nameof(IsBusy)); }
        }
        private List<string> selected = new List<string>();
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        [Inject]
        private NavigationManager nm { get; set; }
        private PopupWindow pw;

        /// <summary>
        /// The sequence numbers are fixed literals the renderer uses to match elements between
        /// renders; new elements need unique numbers that keep increasing in source order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Refresh Selected</b></div>\r\n        ");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "align-self:center; " + OutputCSS);
            builder.AddContent(7, output);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n\r\n    \r\n    ");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "aewiz-content");
            builder.AddAttribute(11, "style", "grid-template-columns:1fr;grid-template-rows:auto auto 1fr;");
            // Busy starts true, so the spinner shows until the first OnAfterRenderAsync finishes.
            if (IsBusy)
            {
                builder.AddMarkupContent(12, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "style");
            builder.OpenComponent<SfListBox<string[], string>>(15);
            builder.AddAttribute(16, "DataSource", (IEnumerable<string>)Items);
            builder.AddAttribute(17, "Value", SelectedItems);
            // This binding is two-way: ValueChanged writes the picks back into SelectedItems, and
            // ValueExpression tells the component which property that is.
            builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string[]>(this, value => SelectedItems = value));
            builder.AddAttribute(19, "ValueExpression", (Expression<Func<string[]>>)(() => SelectedItems));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ListBoxSelectionSettings>(21);
                content.AddAttribute(22, "ShowCheckbox", true);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(23, "\r\n\r\n    \r\n    ");

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "aewiz-footer");
            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "class", "btn btn-secondary");
            // Each button passes its label as the tag, so these strings must match the comparisons
            // in btnclicked.
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btnclicked("Help")));
            builder.AddContent(29, "Help");
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n        <div style></div>\r\n        ");
            builder.AddMarkupContent(31, "<div style>* required</div>\r\n        ");
            builder.OpenElement(32, "button");
            builder.AddAttribute(33, "class", "btn btn-success");
            builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btnclicked("OK")));
            builder.AddContent(35, "OK");
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n        ");
            builder.OpenElement(37, "button");
            builder.AddAttribute(38, "class", "btn btn-secondary");
            builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btnclicked("Cancel")));
            builder.AddContent(40, "Cancel");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            // The key is the current URI with the base URI replaced by text[59]; if popupWindows
            // lacks it, pw stays null and selected stays empty.
            backUrlCode = nm.Uri.Replace(nm.BaseUri, raldaDex.text[59]);
            if (raldaDex.popupWindows.ContainsKey(backUrlCode))
            {
                pw = raldaDex.popupWindows[backUrlCode];
                // This shares the popup's list instance rather than copying it.
                selected = pw.selected;
            }
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Items is filled only once, on the first render.
            if (firstRender)
            {
                try
                {
                    try
                    {
                        foreach (var item in selected)
                        {
                            Items.Add(item);
                        }
                    }
                    catch (Exception ex)
                    {
                        // If the shared cancel source was cancelled, text[48] is shown instead of
                        // the exception text, and the popup closes in either case.
                        if (raldaDex.status.cancelSource != null && raldaDex.status.cancelSource.IsCancellationRequested)
                            raldaDex.status.SetMessage(raldaDex.text[48]);
                        else
                            raldaDex.status.SetMessage("!Exception " + raldaDex.text[6304] + raldaDex.separator + ex?.Message);
                        await pw.ClosePopup();
                    }
                }
                finally
                {
                    // Waits on raldaDex.mainContext unless calledFromAddInThread is set, then
                    // clears busy and rerenders so the spinner goes and the filled list shows.
                    if (!raldaDex.calledFromAddInThread) await raldaDex.mainContext;
                    IsBusy = false;
                    this.StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Because description is static, it is set before any instance exists, so output starts
        /// with that text.
        /// </summary>
        public string output { get; set; } = description;
        private static string description = "Select entries to refresh";
        /// <summary>
        /// There are three styles: the default description, the waiting text, and any other output
        /// such as an exception message.
        /// </summary>
        public string OutputCSS
        {
            get 
            {
                if (output == description) return raldaDex.text[4806];
                else if (output == "...WAITING FOR MAIN WINDOW ACTION...") return raldaDex.text[4807];
                else return raldaDex.text[4808];

            }
        }   
        /// <summary>
        /// Copies the picks into a new list, so the result does not change with later selections;
        /// for example, picks {"A","B"} give [A, B] and null gives an empty list.
        /// </summary>
        internal List<string> ListItems()
        {
            var list = new List<string>();
            if (SelectedItems != null) foreach (var item in SelectedItems)
                {
                    list.Add(item);
                }
            return list;
        }

        private async Task btnclicked(object tag)
        {
            // Clicks while busy are ignored, Cancel included, and each accepted click resets the
            // header text.
            if (IsBusy) return;
            output = description;
            if (tag.Equals("Cancel"))
            {
                // Cancel closes without touching pw.selectedItems, so its earlier value remains.
                await pw.ClosePopup();
                return; 
            }

            IsBusy = true;
            // Marks busy and rerenders so the spinner appears, then yields for 50 ms before the
            // work starts.
            await this.InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                try
                {
                    // The activity scope on pw.myWb is disposed when this try block ends, even on
                    // an exception.
                    using var _E = new ActivityScope(pw.myWb);
                    string btn = tag as string;
                    if (btn.Equals("Help"))
                    {
                        string issue = raldaDex.text[7215];
                        raldaDex.OpenUrl("https://help.example/function/" + issue + raldaDex.qsEnd);
                    }
                    else if (btn.Equals("OK"))
                    {
                        // The selection is stored before the popup closes, so its owner can read
                        // it afterwards.
                        pw.selectedItems = ListItems();
                        await pw.ClosePopup();
                    }
                }
                catch (Exception ex)
                {
                    // The message starts with "!Exception", so OutputCSS selects its third style
                    // for it.
                    if (this.output != null) this.output = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // As after the first render, busy is cleared and the page rerenders whether the
                // button work succeeded or failed.
                if (!raldaDex.calledFromAddInThread) await raldaDex.mainContext;
                IsBusy = false;
                this.StateHasChanged();
            }
        }
    }
}
