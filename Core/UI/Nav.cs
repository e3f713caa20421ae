using System;
using System.Collections.ObjectModel;
using Core.Model;

namespace Core.UI.Nav
{
    /// <summary>
    /// A node of the editor's menu tree; its error mark comes from the check its creator gave it.
    /// </summary>
    public class ItemMenu : NotifyModel
    {
        private readonly Func<bool> _check;
        private bool _hasError;

        public ItemMenu(string title, Func<bool> hasError)
        {
            Title = title;
            _check = hasError;
        }

        public string Title { get; }

        public ObservableCollection<ItemMenu> Items { get; } = new ObservableCollection<ItemMenu>();

        public bool HasItems => Items.Count > 0;

        public bool HasError
        {
            get => _hasError;
            private set
            {
                if (_hasError == value) return;
                _hasError = value;
                OnPropertyChanged(nameof(HasError));
            }
        }

        /// <summary>Re-evaluates the error mark of this node.</summary>
        public void RefreshError()
        {
            HasError = _check != null && _check();
        }
    }
}
