using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PririTia
{
    /// <summary>
    /// One entry of the pane's step list (WorkbookPane.StepItems): the step's name and whether it is
    /// selected, raising PropertyChanged so the list shows the change.
    /// </summary>
    public class StepListItem : INotifyPropertyChanged
    {
        private bool isSelected;
        private string name;
        private string background;

        public event PropertyChangedEventHandler PropertyChanged;

        public StepListItem(string name, bool isSelected, string background)
        {
            this.name = name;
            this.isSelected = isSelected;
            this.background = background;
        }

        public string Name
        {
            get => name;
            set { name = value; OnPropertyChanged(); }
        }

        public bool IsSelected
        {
            get => isSelected;
            set { isSelected = value; OnPropertyChanged(); }
        }

        /// <summary>The colour name behind the entry; the pane sets none (see its AeZ).</summary>
        public string Background
        {
            get => background;
            set { background = value; OnPropertyChanged(); }
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
