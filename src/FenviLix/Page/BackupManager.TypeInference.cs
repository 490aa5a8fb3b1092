/*
 * The type-inference helpers of the page's generic components, in the form the Razor compiler
 * writes them.
 */
#pragma warning disable ASP0006
namespace __Blazor.FenviLix.Page.BackupManager
{
    /// <summary>
    /// Each helper opens one generic Syncfusion component whose type arguments the compiler infers
    /// from the argument types at the call site, then adds its parameters at sequence numbers the
    /// caller passes in.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// TValue comes from the element type of the IEnumerable passed as the data source; for
        /// example, a List&lt;BackupItem&gt; argument yields SfGrid&lt;BackupItem&gt;.
        /// </summary>
        public static void CreateSfGrid_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TValue> __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, global::System.Boolean __arg2, int __seq3, global::Microsoft.AspNetCore.Components.RenderFragment __arg3, int __seq4, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<TValue>> __arg4)
        {
        // Every parameter and capture added before CloseComponent belongs to this grid, so the
        // calls below must stay between the open and close.
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "DataSource", __arg0);
        __builder.AddComponentParameter(__seq1, "AllowSorting", __arg1);
        __builder.AddComponentParameter(__seq2, "AllowFiltering", __arg2);
        __builder.AddAttribute(__seq3, "ChildContent", __arg3);
        // The capture receives the instance as object; the lambda casts it back to SfGrid<TValue>
        // and passes it to the caller's action.
        __builder.AddComponentReferenceCapture(__seq4, (__value) => { __arg4((global::Syncfusion.Blazor.Grids.SfGrid<TValue>)__value); });
        __builder.CloseComponent();
        }
        /// <summary>
        /// Two type arguments are inferred separately: TValue from the Value, callback and
        /// expression, and TItem from the data source elements, so a List&lt;string&gt; source with
        /// a string value gives SfDropDownList&lt;string, string&gt;.
        /// </summary>
        public static void CreateSfDropDownList_1<TValue, TItem>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.Collections.Generic.IEnumerable<TItem> __arg1, int __seq2, TValue __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.DropDowns.SfDropDownList<TValue, TItem>>(seq);
        __builder.AddComponentParameter(__seq0, "Placeholder", __arg0);
        __builder.AddComponentParameter(__seq1, "DataSource", __arg1);
        // Value, ValueChanged and ValueExpression together form the two-way binding, and all three
        // must share the same TValue.
        __builder.AddComponentParameter(__seq2, "Value", __arg2);
        __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// TChecked is inferred from the Checked argument, for example bool.
        /// </summary>
        public static void CreateSfCheckBox_2<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, TChecked __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg2, int __seq3, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg3)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Checked", __arg1);
        __builder.AddComponentParameter(__seq2, "CheckedChanged", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedExpression", __arg3);
        __builder.CloseComponent();
        }
        /// <summary>
        /// This matches CreateSfGrid_0 without AllowFiltering, so each later argument sits one
        /// position earlier: the fragment is __arg2 and the capture action is __arg3.
        /// </summary>
        public static void CreateSfGrid_3<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Collections.Generic.IEnumerable<TValue> __arg0, int __seq1, global::System.Boolean __arg1, int __seq2, global::Microsoft.AspNetCore.Components.RenderFragment __arg2, int __seq3, global::System.Action<global::Syncfusion.Blazor.Grids.SfGrid<TValue>> __arg3)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Grids.SfGrid<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "DataSource", __arg0);
        __builder.AddComponentParameter(__seq1, "AllowSorting", __arg1);
        __builder.AddAttribute(__seq2, "ChildContent", __arg2);
        __builder.AddComponentReferenceCapture(__seq3, (__value) => { __arg3((global::Syncfusion.Blazor.Grids.SfGrid<TValue>)__value); });
        // This closes the grid opened above; the open and close calls must stay paired.
        __builder.CloseComponent();
        }
    }
}
