using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Core.UI.Nav;

namespace Core.Common
{
    /// <summary>
    /// An ObservableCollection that also reports a change (as Reset) when a property of one of its
    /// items changes.
    /// </summary>
    public class ItemsChangeObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public ItemsChangeObservableCollection(IEnumerable<T> items) : base(items)
        {
            foreach (var item in this)
                item.PropertyChanged += ItemPropertyChanged;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += ItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            this[index].PropertyChanged -= ItemPropertyChanged;
            base.RemoveItem(index);
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    /// <summary>
    /// The editor's configuration: its menu tree.
    /// </summary>
    public class GConfig
    {
        public ObservableCollection<ItemMenu> Menus { get; } = new ObservableCollection<ItemMenu>();
    }
}
