// The Razor compiler's type-inference helpers for zaldeTix/Reports.cs (compiled markup). The
// compiler writes one such method per generic component whose type argument it infers from an
// attribute (here SfCheckBox<TChecked> and SfRadioButton<TChecked>, inferred from Checked); the
// generated file was not kept with the source, so the methods the markup calls are written here
// the way the compiler generates them.
namespace __Blazor.PririTia.zaldeTix.Reports
{
    #line hidden
    internal static class TypeInference
    {
        public static void CreateSfCheckBox_0<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg3)
            => CreateSfCheckBox(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        public static void CreateSfCheckBox_1<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg3)
            => CreateSfCheckBox(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        public static void CreateSfCheckBox_2<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg3)
            => CreateSfCheckBox(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        public static void CreateSfRadioButton_3<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
            => CreateSfRadioButton(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        public static void CreateSfRadioButton_4<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
            => CreateSfRadioButton(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        public static void CreateSfRadioButton_5<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
            => CreateSfRadioButton(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        public static void CreateSfCheckBox_6<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg3)
            => CreateSfCheckBox(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        public static void CreateSfCheckBox_7<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg3)
            => CreateSfCheckBox(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        public static void CreateSfRadioButton_8<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
            => CreateSfRadioButton(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        public static void CreateSfRadioButton_9<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
            => CreateSfRadioButton(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        public static void CreateSfRadioButton_10<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
            => CreateSfRadioButton(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        /// <summary>An SfCheckBox with Label, Checked and its two-way binding.</summary>
        private static void CreateSfCheckBox<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg3)
        {
            __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
            __builder.AddComponentParameter(__seq0, "Label", __arg0);
            __builder.AddComponentParameter(__seq1, "Checked", __arg1);
            __builder.AddComponentParameter(__seq2, "CheckedChanged", __arg2);
            __builder.AddComponentParameter(__seq3, "CheckedExpression", __arg3);
            __builder.CloseComponent();
        }

        /// <summary>An SfRadioButton with Label, group Name, option Value, Checked and its two-way binding.</summary>
        private static void CreateSfRadioButton<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::System.String __arg2, int __seq3, TChecked __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg5)
        {
            __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TChecked>>(seq);
            __builder.AddComponentParameter(__seq0, "Label", __arg0);
            __builder.AddComponentParameter(__seq1, "Name", __arg1);
            __builder.AddComponentParameter(__seq2, "Value", __arg2);
            __builder.AddComponentParameter(__seq3, "Checked", __arg3);
            __builder.AddComponentParameter(__seq4, "CheckedChanged", __arg4);
            __builder.AddComponentParameter(__seq5, "CheckedExpression", __arg5);
            __builder.CloseComponent();
        }
    }
}
