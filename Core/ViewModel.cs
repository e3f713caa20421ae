using Core.Model;
using Prism.Ioc;

namespace Core.ViewModel
{
    /// <summary>
    /// Base of the view models shown in a region; keeps the container they resolve from.
    /// </summary>
    public class RegionViewModelBase : NotifyModel
    {
        protected IContainerProvider _containerProvider;

        public RegionViewModelBase(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }
    }
}
