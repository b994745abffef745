// Stands in for Excel-DNA (ExcelDna.Integration): running work in a macro context on Excel's side.
namespace ExcelDna.Integration
{
    public delegate void ExcelAction();

    public static class ExcelAsyncUtil
    {
        private static readonly object macroContext = new object();

        /// <summary>
        /// Runs the action as a macro: one at a time, as Excel runs its macros. An exception from the action
        /// does not reach the caller (it would only be logged by Excel-DNA); it is written to the error output.
        /// </summary>
        public static void QueueAsMacro(ExcelAction action)
        {
            lock (macroContext)
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("ExcelAsyncUtil.QueueAsMacro: " + ex);
                }
            }
        }
    }
}
