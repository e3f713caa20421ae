using System.IO;
using System.Reflection;
using Prism.Events;
using Prism.Ioc;
using Core.Command;
using Core.Events;
using Core.Model;
using Core.Services;
using Core.UI.Pdf;
using Core.Utils;
using Core.ViewModel;

namespace BidderEditor.ViewModels
{
    public class SignViewModel: RegionViewModelBase
    {

        public ISignBrowser Browser => SignBrowerLocator.Current;
        public bool NeedExternalSignBtn => Browser.NeedExternalSignBtn();
        public bool NeedSaveBtn => Browser.NeedSaveBtn();

        /// <summary>
        /// The settings file sits beside the executing assembly with its extension changed, e.g.
        /// C:\app\App.dll gives C:\app\App.ini. Static initializers run in textual order, so this
        /// field is set before the four reads below use it.
        /// </summary>
        private static string Ini = Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, "ini");

        /// <summary>
        /// These settings are read once when the type is first used; editing the file afterwards
        /// has no effect until restart.
        /// </summary>
        public static string appId = IniUtil.Get(Ini, "AppID", "");
        public static string appKey = IniUtil.Get(Ini, "AppKey", "");
        public static string serviceUrl = IniUtil.Get(Ini, "AppServer", "");
        public static string signBrowser = IniUtil.Get(Ini, "SignBrowser", "");


        private  SlnService _slnService ;
        public SignViewModel(IContainerProvider containerProvider) :base(containerProvider)
        {
            _slnService = containerProvider.Resolve<SlnService>();
            IEventAggregator ea = this._containerProvider.Resolve<IEventAggregator>();
            // The Contains check keeps this instance's handler from being subscribed twice.
            if (!ea.GetEvent<SecurityEvent>().Contains(SecurityEventReceived))
                ea.GetEvent<SecurityEvent>().Subscribe(SecurityEventReceived);
        }

         /// <summary>
         /// Removes this instance's handler from the event when the object is finalized.
         /// </summary>
         ~SignViewModel()
        {
            IEventAggregator ea = this._containerProvider.Resolve<IEventAggregator>();
            if (ea.GetEvent<SecurityEvent>().Contains(SecurityEventReceived))
                ea.GetEvent<SecurityEvent>().Unsubscribe(SecurityEventReceived);
        }

        private void SecurityEventReceived(string obj)
        {
            // The message is a URL whose query carries the saved file's "path".
            var ps = UrlUtil.ParseQueryString(obj);
            if (UrlUtil.IsUrlMatching(obj, "security://", "PdfSaved"))
            {

                // This is an exact, case-sensitive string comparison, so a path spelled
                // differently from WorkDir plus 文件路径 is ignored.
                if (System.IO.Path.Combine(_slnService.CurrentSln.WorkDir, SelectedItem.文件路径 ??"").Equals(ps["path"]))
                {
                    SelectedItem.签章状态 = Browser.HasSign() ? "已签章" : "未签章";
                    SelectedItem.签章数量 = Browser.SignCount();
                    _slnService.Success(() => {

                    }, $"签章文件已成功保存！当前印章数量：{Browser.SignCount()} 个", "系统提示", "知道了");
                }
                
            }
        }

        private 文件组成 _selectedItem;
        public 文件组成 SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Equals(_selectedItem, value)) return;
                _selectedItem = value;
                // CanSign depends only on the selection, so it is re-announced whenever the
                // selection changes.
                OnPropertyChanged(nameof(CanSign));
                this.OnPropertyChanged(nameof(SelectedItem));
            }

        }

        public bool CanSign
        {
            get
            {

                // No selection means nothing can be signed.
                if (SelectedItem == null)
                {
                    return false;
                }
                return SelectedItem.类型.Equals("明标");

            }
        }

        public bool OpenFile(string path)
        {
            return Browser.OpenFile(path,true,true);
        }

        public bool CloseFile()
        {
            return Browser.CloseFile();
        }

        #region 命令

        /// <summary>
        /// Each get returns a new RelayCommand, and every handler delegates straight to Browser.
        /// </summary>
        public RelayCommand SignCommond => new RelayCommand(SignHandler);
        private void SignHandler(object sender)
        {
            Browser.Sign();
        }
        public RelayCommand BatchSignCommond => new RelayCommand(BatchSignHandler);
        private void BatchSignHandler(object sender)
        {
            Browser.SignAll();
        }
        public RelayCommand SaveSignCommond => new RelayCommand(SaveSignHandler);
        private void SaveSignHandler(object sender)
        {
            Browser.Save();
        }


        #endregion
    }
}
