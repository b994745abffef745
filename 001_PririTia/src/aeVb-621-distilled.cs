/*
 * Supplies a file provider that creates its root folder on demand, a COM-visible WinForms control
 * hosting WPF content, a response holder, a bindable selectable value and an observable
 * collection. The provider passes every call through to one lazily built PhysicalFileProvider.
 * Ae1jQW subscribes to PropertyChanged on each item reported in NewItems and unsubscribes those in
 * OldItems, so a change in any held item surfaces as a Reset notification on the collection
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Extensions.FileProviders;

namespace PririTia {
    public class Ae2q3vy2w : IFileProvider {
        private string rootPath;
        private PhysicalFileProvider provider;
        public Ae2q3vy2w(string rootPath) { this.rootPath = rootPath; }
        /// <summary>
        /// Runs on every call, so the folder is created again if it has been removed, while the
        /// PhysicalFileProvider is built on first use and then reused.
        /// </summary>
        private PhysicalFileProvider GetProvider()
        {
            // Directory.CreateDirectory does nothing when the folder already exists.
            if (!File.Exists(rootPath))
                Directory.CreateDirectory(rootPath);
            if (provider == null)
                provider = new PhysicalFileProvider(rootPath);
            return provider;
        }
        public IDirectoryContents GetDirectoryContents(string subpath) => GetProvider().GetDirectoryContents(subpath);
        public IFileInfo GetFileInfo(string subpath) => GetProvider().GetFileInfo(subpath);
        public Microsoft.Extensions.Primitives.IChangeToken Watch(string filter) => GetProvider().Watch(filter);
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("BB8EBFCF-6E0F-4EC4-9FC2-A218C1BB46C2")]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IAddin_TPHost))]
    public class AeXXJv : UserControl, IAddin_TPHost
    {
        internal aeTPContent Content;
        /// <summary>
        /// The parameterless constructor leaves Content null and adds no child controls.
        /// </summary>
        public AeXXJv() { }
        internal AeXXJv(AekBvg ae)
        {
            Content = new aeTPContent(ae);
            // Dock Fill makes the WPF content take up the whole control as it resizes.
            var host = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill };
            host.HostContainer.Children.Add(Content);
            Controls.Add(host);
        }
    }
    /// <summary>
    /// Plain holder for a request outcome: success flag, body text, status code, reason phrase and
    /// any exception message.
    /// </summary>
    internal class AeX1zk4w {
        internal bool IsSuccessStatusCode { get; set; }
        internal string Content { get; set; }
        internal int StatusCode { get; set; }
        internal string ReasonPhrase { get; set; }
        internal string ExceptionMessage { get; set; }
    }
    public class Ae3xkjB : INotifyPropertyChanged {
        private string value;
        private bool isSelected;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Notifications with a null name are dropped rather than raised.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) { if (propertyName != null) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        private string backgroundColor = aeCore.g[161];
        public Ae3xkjB() { }
        /// <summary>
        /// Assigns through the properties, so each one raises PropertyChanged, though no handler is
        /// attached yet during construction.
        /// </summary>
        public Ae3xkjB(string value, bool isSelected, string backgroundColor) { Value = value; IsSelected = isSelected; BackgroundColor = backgroundColor; }
        public string Value { get { return value; } set { this.value = value; OnPropertyChanged("Value"); } }
        /// <summary>
        /// Also raises BackgroundColor so bindings re-read the color whenever selection changes,
        /// even though the stored color itself is unchanged.
        /// </summary>
        public bool IsSelected { get { return isSelected; } set { isSelected = value; OnPropertyChanged("IsSelected"); OnPropertyChanged("BackgroundColor"); } }
        public string BackgroundColor { get { return backgroundColor; } set { backgroundColor = value; OnPropertyChanged("BackgroundColor"); } }
    }
    public class Ae1jQW<T> : ObservableCollection<T> where T : INotifyPropertyChanged {
        public Ae1jQW() { CollectionChanged += OnItemsCollectionChanged; }
        /// <summary>
        /// Items passed to this constructor are subscribed directly, because they are added without
        /// raising CollectionChanged.
        /// </summary>
        public Ae1jQW(IEnumerable<T> items) : base(items) { CollectionChanged += OnItemsCollectionChanged; foreach (var item in Items) item.PropertyChanged += OnItemPropertyChanged; }
        private void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) { if (e != null) { if (e.OldItems != null) foreach (T item in e.OldItems) item.PropertyChanged -= OnItemPropertyChanged; if (e.NewItems != null) foreach (T item in e.NewItems) item.PropertyChanged += OnItemPropertyChanged; } }
        /// <summary>
        /// Any property change on any item becomes a full Reset, so bound views reload the whole
        /// list rather than one entry.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) { OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset)); }
    }
}
