// Stands in for the root component types of Microsoft.AspNetCore.Components.WebView.WindowsForms
// (the BlazorWebView control's list of the components it renders, each at a CSS selector).
using System.Collections.ObjectModel;

namespace Microsoft.AspNetCore.Components.WebView.WindowsForms
{
    public class RootComponent
    {
        public RootComponent(string selector, Type componentType, IDictionary<string, object> parameters)
        {
            ArgumentException.ThrowIfNullOrEmpty(selector);
            ArgumentNullException.ThrowIfNull(componentType);
            Selector = selector;
            ComponentType = componentType;
            Parameters = parameters;
        }

        public string Selector { get; }

        public Type ComponentType { get; }

        public IDictionary<string, object> Parameters { get; }
    }

    public class RootComponentsCollection : ObservableCollection<RootComponent>
    {
        public void Add<TComponent>(string selector, IDictionary<string, object> parameters = null) where TComponent : IComponent
        {
            Add(new RootComponent(selector, typeof(TComponent), parameters));
        }
    }
}
