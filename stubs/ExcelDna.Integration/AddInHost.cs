// Stands in for Excel-DNA's loader (the .xll that hosts an add-in assembly in Excel): loads the add-in, opens its
// IExcelAddIn classes, calls its [ExcelFunction] methods by name as a formula would, and closes it.
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace ExcelDna.Integration
{
    public sealed class AddInHost
    {
        private readonly List<IExcelAddIn> addIns = new List<IExcelAddIn>();
        private readonly Dictionary<string, MethodInfo> functions = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        private AddInHost(Assembly assembly)
        {
            Assembly = assembly;
        }

        /// <summary>The loaded add-in assembly.</summary>
        public Assembly Assembly { get; }

        /// <summary>The add-in classes created and opened, in load order.</summary>
        public IReadOnlyList<IExcelAddIn> AddIns => addIns;

        /// <summary>The names of the registered worksheet functions.</summary>
        public IEnumerable<string> FunctionNames => functions.Keys;

        /// <summary>
        /// Loads the add-in assembly at <paramref name="assemblyPath"/> into the Excel <paramref name="application"/>
        /// (what <see cref="ExcelDnaUtil.Application"/> returns from then on): registers its [ExcelFunction] methods
        /// (public static, under their Name, or the method name when Name is unset), then creates each class that
        /// implements <see cref="IExcelAddIn"/> and calls its AutoOpen.
        /// </summary>
        public static AddInHost Load(string assemblyPath, object application)
        {
            ExcelDnaUtil.Application = application;
            AddInHost host = new AddInHost(Assembly.LoadFrom(Path.GetFullPath(assemblyPath)));
            Type[] types = host.LoadableTypes();
            foreach (Type type in types)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    ExcelFunctionAttribute function = method.GetCustomAttribute<ExcelFunctionAttribute>();
                    if (function != null)
                        host.functions[string.IsNullOrEmpty(function.Name) ? method.Name : function.Name] = method;
                }
            }
            // Excel runs registered functions and macros by name too (Application.Run).
            if (application is Microsoft.Office.Interop.Excel.Application excel)
                foreach (string name in host.functions.Keys)
                    excel.RegisterMacro(name, arguments => host.Call(name, arguments));
            foreach (Type type in types)
            {
                if (type.IsClass && !type.IsAbstract && typeof(IExcelAddIn).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    IExcelAddIn addIn = (IExcelAddIn)Activator.CreateInstance(type);
                    host.addIns.Add(addIn);
                    addIn.AutoOpen();
                }
            }
            return host;
        }

        /// <summary>
        /// Calls the worksheet function registered as <paramref name="name"/> (case-insensitive, as in a formula) with
        /// <paramref name="arguments"/>; arguments left out are passed as <see cref="ExcelMissing.Value"/>. An exception
        /// from the function is rethrown as it was thrown (Excel would show #VALUE!).
        /// </summary>
        public object Call(string name, params object[] arguments)
        {
            if (!functions.TryGetValue(name, out MethodInfo method))
                throw new KeyNotFoundException("No worksheet function named " + name + " (Excel shows #NAME?).");
            ParameterInfo[] parameters = method.GetParameters();
            if (arguments.Length > parameters.Length)
                throw new ArgumentException(name + " takes " + parameters.Length + " arguments (Excel refuses the formula).");
            object[] values = new object[parameters.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = i < arguments.Length ? arguments[i] : ExcelMissing.Value;
            try
            {
                return method.Invoke(null, values);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Removes the add-in: calls AutoClose on each add-in class, last opened first.</summary>
        public void Unload()
        {
            for (int i = addIns.Count - 1; i >= 0; i--)
                addIns[i].AutoClose();
            addIns.Clear();
            functions.Clear();
            ExcelDnaUtil.Application = null;
        }

        // Types whose base or interfaces cannot be loaded (e.g. WinForms forms where WinForms is absent) are skipped.
        private Type[] LoadableTypes()
        {
            try
            {
                return Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(type => type != null).ToArray();
            }
        }
    }
}
