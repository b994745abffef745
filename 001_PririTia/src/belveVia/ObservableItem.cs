/*
 * Lets a collection report changes inside its items, not only additions and removals.
 * ObservableItem wraps one string and raises PropertyChanged when it changes.
 * ItemObservableCollection hooks each member's PropertyChanged as items enter, unhooks it as they
 * leave, and turns any item change into a Reset on the collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace PririTia.belveVia
{
    public class ObservableItem : INotifyPropertyChanged
    {
        private string _value;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills name with the calling member, so a call from the Value setter
        /// reports "Value".
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if(name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
        public string Value 
		{
            get
            {
                return _value;
            }
            set
            {
                // Assigning an equal string raises nothing, so listeners fire only on a real
                // change.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged();
                }
            }
        }
    }

    public class ItemObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public ItemObservableCollection() : base()
        {
            CollectionChanged += OnItemsChanged;
        }

        /// <summary>
        /// base(items) copies the items without raising CollectionChanged, so the loop below must
        /// hook them directly.
        /// </summary>
        public ItemObservableCollection(IEnumerable<T> items) : base(items)
        {
            CollectionChanged += OnItemsChanged;
            foreach (T item in Items)
            {
                item.PropertyChanged += OnItemPropertyChanged;
            }
        }

        /// <summary>
        /// A replace carries both old and new items, so the outgoing item is unhooked and the
        /// incoming one hooked.
        /// </summary>
        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e != null)
            {
                if (e.OldItems != null)
                {
                    foreach (T oldItem in e.OldItems)
                    {
                        oldItem.PropertyChanged -= OnItemPropertyChanged;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (T newItem in e.NewItems)
                    {
                        newItem.PropertyChanged += OnItemPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// A change to any property of any item becomes a Reset, so listeners rebuild their whole
        /// view instead of updating one entry.
        /// </summary>
        void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var resetArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(resetArgs);
        }

    }

}
