/*
 * Holds the fields of a Blazor component routed at /function/quickfunctions. It has four
 * Syncfusion list boxes, each paired with a string array and selected strings, plus boolean flags
 * and source cell references.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Win32;
using Syncfusion.Blazor.DropDowns;
using System;
using System.Runtime.CompilerServices;

namespace PririTia.Function {
    [Route("/function/quickfunctions")]
    public partial class QuickFunctions : ComponentBase {
        string Arguments = "æ";
        PopupWindow aePopupWindow;

        aeTable aeTable;
        string aeTableIdentifier;

        public bool IsInput;
        public bool IsFormulas;
        public bool IsFunctions;

        public bool AefRows;
        public bool AefSpecial;

        protected bool RenderReady;

        string Mask = "";

        /// <summary>
        /// Each list box is typed with string[] for its selected values and string for its items.
        /// </summary>
        SfListBox<string[], string> InputList;
        string[] InputData;
        string Input;
        protected string Range;

        SfListBox<string[], string> FormulaList;
        string[] FormulaData;
        protected string formula = default;

        SfListBox<string[], string> FunctionList;
        protected string[] FunctionData;
        protected string function = default;
        protected string cells = default;

        SfListBox<string[], string> CommandList;
        protected string[] CommandData;
        protected string command = default;
        protected string output = default;
        protected bool aeExecuting;

        string source = "";
        /// <summary>
        /// An absolute A1-style reference to cell C4 on Sheet1, while source itself starts empty.
        /// </summary>
        string sourceTemp = "Sheet1!$C$4";
    }
}
