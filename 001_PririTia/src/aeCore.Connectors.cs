using System;
using System.Reflection;

namespace PririTia
{
    /// <summary>
    /// The connectors the add-in holds, as its start installs them and the pane's connector step
    /// (WorkbookPane.Ae5hzd6s) finds them: a connector is named by its namespace, as its own code names
    /// it (brabeBex/Connector.cs Aej3gq3q), so the step "brabeBex.function" runs
    /// PririTia.brabeBex.Connector.
    /// </summary>
    public partial class aeCore
    {
        #region connectors

        /// <summary>
        /// Installs the connectors the add-in holds (AutoOpen, before Initialize keeps their
        /// configuration lines): each class Connector that can be made, standing directly in a
        /// namespace under the add-in's, by id ("aeConnector", Aex5yg1w, and that namespace's last
        /// part).
        /// </summary>
        internal static void AeInstallConnectors()
        {
            Type[] types;
            try
            {
                types = typeof(aeCore).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types over an outside assembly that cannot be loaded (WinForms and WPF off
                // Windows) are left out.
                types = ex.Types;
            }

            string prefix = typeof(aeCore).Namespace + ".";
            foreach (Type type in types)
            {
                // The name is read first: a nested type's namespace is its outer type's, which may
                // not load either.
                if (type != null && type.Name == nameof(alleLix.Connector) && !type.IsAbstract && type.Namespace != null && type.Namespace.StartsWith(prefix))
                {
                    string name = type.Namespace.Substring(prefix.Length);
                    if (AeConnectorType(name) == type && !Ae5jb4w2w.Contains(Aex5yg1w + name))
                    {
                        Ae5jb4w2w.Add(Aex5yg1w + name);
                    }
                }
            }
        }

        /// <summary>
        /// The add-in's connector that a step's connector name names: the class Connector of the
        /// namespace PririTia.{name}; null when there is none.
        /// </summary>
        internal static Type AeConnectorType(string connectorName)
        {
            return typeof(aeCore).Assembly.GetType(typeof(aeCore).Namespace + "." + connectorName + "." + nameof(alleLix.Connector));
        }

        #endregion
    }
}
