/*
 * Adds two async helpers to Connector and a pair of classes that surface item edits as collection
 * changes. Aea and Af both return at once when cancellation is requested, and otherwise wait on
 * raldaDex.Ae6k6q7zK if raldaDex.Ae8xbQZ is false. Af then stores the list and picks a page for
 * Pane.OpenPageAsync by query type. ItemObservableCollection listens to each member's
 * PropertyChanged, so an edit to an item such as ObservableItem.Value is reported as a collection
 * Reset.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;

using System.Threading.Tasks;
using System.Threading;
using System.Collections.Specialized;
using System.Windows.Threading;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Text.Json.Serialization;
using System.Diagnostics.Eventing;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using System.Security.Cryptography;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Util.Store;
using Google.Apis.Services;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Auth.OAuth2.Flows;
using static Google.Apis.Requests.BatchRequest;

namespace PririTia.alleLix
{
    internal partial class Connector
    {
        /// <summary>
        /// Always hands back the same list it received, either right away on cancellation or after
        /// the raldaDex wait completes.
        /// </summary>
        async Task<List<String>> Aea (List<String> list, CancellationTokenSource cts) 
        {
            if (cts.IsCancellationRequested) return list;

            // The await is skipped when the flag is already true.
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            return list;        
        }
    

        async Task<List<String>> Af (List<String> list, String queryType, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return list;

            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;

            // StepLines and AeXk8v8y are set before any comparison, so they change even when
            // queryType matches none of the six cases.
            StepLines = list;
            AeXk8v8y = false;

            // Comparisons run in order and the first match wins; a matched case returns the result
            // of OpenPageAsync in place of the input list.
            if (queryType == raldaDex.g[2076]) return await Pane.OpenPageAsync(raldaDex.g[4728], list, 700, 800, cts);            
            else if (queryType == raldaDex.g[4729]) return await Pane.OpenPageAsync(raldaDex.g[4730], list, 700, 800, cts);
            else if (queryType == raldaDex.g[4731]) return await Pane.OpenPageAsync(raldaDex.g[4732], list, 700, 800, cts);
            else if (queryType == raldaDex.g[4733]) return await Pane.OpenPageAsync(raldaDex.g[4734], list, 700, 800, cts);
            else if (queryType == raldaDex.g[4735]) return await Pane.OpenPageAsync(raldaDex.g[4736], list, 700, 800, cts);
            else if (queryType == raldaDex.g[4737]) return await Pane.OpenPageAsync(raldaDex.g[4738], list, 700, 800, cts);

            else return list;
        }
    }



    public class ObservableItem : INotifyPropertyChanged
    {
        private String _value;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            // With CallerMemberName, a call without an argument passes the caller's name, and an
            // explicit null raises nothing.
            if (name != null) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public String Value
        {
            get => _value;
            set 
            {
                // Assigning an equal string, for example "a" over "a", raises no event.
                if(_value != value)
                {
                    _value = value;
                    OnPropertyChanged(nameof(Value));
                }                   
            }
        }
    }



    //wraps observable collection, extends so that changes in collection are announced via collectionchanged event.
    public class ItemObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public ItemObservableCollection()
        {
            // Hooking this handler is what subscribes items added later, since each Add raises
            // CollectionChanged with them in NewItems.
            CollectionChanged += OnItemsCollectionChanged;
        }


        /// <summary>
        /// The base constructor copies the items without raising CollectionChanged, so each
        /// stored item is hooked up here by hand.
        /// </summary>
        public ItemObservableCollection(IEnumerable<T> items) : base(items)
        {
            CollectionChanged += OnItemsCollectionChanged;
            foreach (var item in Items)
                item.PropertyChanged += OnItemPropertyChanged;
        }

        /// <summary>
        /// Removed items are unhooked and added ones hooked, and a Replace does both, so a replaced
        /// item stops forwarding changes.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e != null)
            {
                if (e.OldItems != null)
                {
                    foreach (T item in e.OldItems)
                        item.PropertyChanged -= OnItemPropertyChanged;
                }

                if (e.NewItems != null)
                {
                    foreach (T item in e.NewItems)
                        item.PropertyChanged += OnItemPropertyChanged;
                }
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A Reset carries no OldItems or NewItems, so it passes back through
            // OnItemsCollectionChanged without changing any subscription.
            var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(args);
        }
    }
}
