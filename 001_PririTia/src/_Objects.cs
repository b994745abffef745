/*
 * Defines a COM-visible Windows Forms control that hosts WPF task-pane content, a result holder
 * with status and error fields, and two bindable item models. The models raise PropertyChanged
 * from their setters, so bound menu and checkbox items update when Name, Value, IsSelected or a
 * color string changes.
 */
using System.Runtime.InteropServices;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Linq;

namespace PririTia
{
    #region TaskPane Object

    /// <summary>
    /// The internal constructor wraps an aeTPContent built from an Aek3bw1q in an ElementHost. The
    /// public parameterless constructor adds no controls and leaves Content null.
    /// </summary>
    [ComVisible(true)]
    [Guid("BB8EBFCF-6E0F-4EC4-9FC2-A218C1BB46C2")]
    [ComDefaultInterface(typeof(IAddin_TPHost))]
    public class Aexxxj : System.Windows.Forms.UserControl, IAddin_TPHost
    {
        internal aeTPContent Content;

        public Aexxxj()
        { //parameterless constructor required for COM registration
        }
        internal Aexxxj(Aek3bw1q ae)
        {
            Content = new aeTPContent(ae);  //wpfcontrol

            // Dock Fill makes the WPF content resize with this control.
            var host = new System.Windows.Forms.Integration.ElementHost() { Dock = System.Windows.Forms.DockStyle.Fill };
            host.HostContainer.Children.Add(Content);
            this.Controls.Add(host);
        }
    }

    #endregion


    #region Custom Objects

    /// <summary>
    /// A property bag with no logic; any field that is not set stays false, 0 or null.
    /// </summary>
    internal class AeXzVV
    {
        internal bool IsSuccessStatusCode { get; set; }
        internal string Content { get; set; }
        internal int StatusCode { get; set; }
        internal string ReasonPhrase { get; set; }
        internal string ExceptionMessage { get; set; }
    }

    #region Model Interoperability  //used only for bind menu/checkbox items from web
    public class Ae3x7zjZ : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters call this every time, even when the value is unchanged, passing the property
        /// name as a literal string.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _name;
        private bool _isSelected;
        /// <summary>
        /// The g[107] default never survives, because the only constructor assigns _background.
        /// </summary>
        private string _background = raldaDex.g[107];

        public Ae3x7zjZ(string name, bool isSelected, string background)
        {
            _name = name;
            _isSelected = isSelected;
            _background = background;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string Background
        {
            get { return _background; }
            set
            {
                _background = value;
                OnPropertyChanged("Background");
            }
        }
    }
    public class Ae5xKk7q : INotifyPropertyChanged
    {
        private string _value;
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A null name raises nothing. When no argument is given, CallerMemberName supplies the
        /// calling member's name.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (propertyName != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Only the parameterless constructor keeps this default; the three-argument one replaces
        /// it.
        /// </summary>
        private string _backgroundColor = raldaDex.g[160];

        public Ae5xKk7q()
        {
        }

        public Ae5xKk7q(string value, bool isSelected, string backgroundColor)
        {
            // These assignments go through the setters, so each raises PropertyChanged.
            this.Value = value;
            this.IsSelected = isSelected;
            this.BackgroundColor = backgroundColor;
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
                // BackgroundColor is announced as well, so bindings to it are re-read when the
                // selection changes; the stored color itself is not changed here.
                OnPropertyChanged("BackgroundColor");
            }
        }

        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }
    }
    #endregion
    #endregion
}
