/*
 * Drives the screen where scoring points (评审项目) are tied to pages of a bid file's PDF shown in an
 * OutlinePdfView. Each page change rebuilds a two-level checklist in 评审点设置 from _gmodel's items,
 * ticking those already recorded for that page in SelectItem.PageSetDictionary. The set-bookmark
 * command writes the ticked items as "评分点" bookmarks into the PDF and stores their "评分项_评分子项" keys
 * for the page. The close command then summarises, per item, the pages of every imported file that
 * carry it. Inti dereferences SelectItem, so a file must be selected before the first page change.
 */
using BidderEditor.Views.Widget;
using Prism.Events;
using Prism.Ioc;
using SumatraPDF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Core.Command;
using Core.Common;
using Core.Events;
using Core.Model;
using Core.Services;
using Core.UI.Nav;
using Core.UI.Pdf;
using Core.Utils;

namespace BidderEditor.ViewModels
{
    public class SettingOutlineViewModel : NotifyModel
    {
       /// <summary>
       /// Supplies both the 评审项目 list that Inti groups and the 文件组成 list behind 投标文件组成.
       /// </summary>
       private  GEditorModel _gmodel;
       internal SlnService _slnService;
       protected IContainerProvider _containerProvider;
       /// <summary>
       /// The file being annotated; its PageSetDictionary maps a page number to the "评分项_评分子项" keys
       /// set on that page.
       /// </summary>
       private 文件组成 _selectItem;
        public 文件组成 SelectItem
        {
            get { return _selectItem; }
            set
            {
                if (Equals(_selectItem, value)) return;
                _selectItem = value;
                // Raised so bindings re-read the command, which is a new RelayCommand on every
                // get.
                OnPropertyChanged(nameof(SetBookMarkCommond));
                OnPropertyChanged(nameof(SelectItem));
            }
        }

        /// <summary>
        /// Read live from Browser with no backing field, so its change is only announced when
        /// Browser itself is replaced.
        /// </summary>
        public int CurrentPage => Browser.Page;

        /// <summary>
        /// Tree built by Inti: one synthetic parent per 评分项 whose children are _gmodel's own 评审项目
        /// objects, not copies.
        /// </summary>
        private ObservableCollection<评审项目> _reviewPointSettings = new ObservableCollection<评审项目>();
        public ObservableCollection<评审项目> 评审点设置
        {
            get { return _reviewPointSettings; }
            set
            {
                if (Equals(_reviewPointSettings, value)) return;
                _reviewPointSettings = value;
                OnPropertyChanged(nameof(SetBookMarkCommond));
                OnPropertyChanged(nameof(CloseCommond));
                OnPropertyChanged(nameof(评审点设置));
            }
        }

        private List<评审项目> _reviewItems = new List<评审项目>();
        private List<评审项目> g评审项目
        {
            get { return _reviewItems; }
            set
            {
                if (Equals(_reviewItems, value)) return;
                _reviewItems = value;
                OnPropertyChanged(nameof(g评审项目));
            }
        }

        private bool _setEnable;
        public bool SetEnable
        {
            get { return _setEnable; }
            set
            {
                if (_setEnable == value) return;
                _setEnable = value;
                OnPropertyChanged(nameof(SetEnable));
            }
        }
        
        /// <summary>
        /// Created inline so the constructor can attach to its PageChanged event before any page is
        /// shown.
        /// </summary>
        private PdfBrowser _browser = new OutlinePdfView();

        public SettingOutlineViewModel(IContainerProvider containerProvider,GEditorModel gModel, SlnService slnService)
        {
            _gmodel = gModel;
            _slnService = slnService;
            _containerProvider = containerProvider;
            // Every page change rebuilds the checklist so the ticks match the newly shown page.
            Browser.sumatraPDFControl.PageChanged += SumatraPDFControl_PageChanged;
        }
        private void SumatraPDFControl_PageChanged(object sender, SumatraPDFControl.PageChangedEventArgs e)
        {
            Inti();
        }
        /// <summary>
        /// Numbers parents and children hierarchically: groups A (children x, y) and B (child z)
        /// give A "1", x "1.1", y "1.2", B "2", z "2.1". Groups follow the first-occurrence order
        /// of 评分项, and children are sorted by 评分子项. ID and IsCheck are written onto _gmodel's items
        /// themselves, so they persist in the model.
        /// </summary>
        public void Inti()
        {
            int parentIndex = 1;
            评审点设置.Clear();
            foreach (var group in _gmodel.评审项目.GroupBy(x => x.评分项))
            {
                int subIndex = 1;
                var parentItem = new 评审项目()
                {
                    ID = parentIndex.ToString(),
                    评分项 = group.Key,
                    评分子项 = group.Key,
                };
                foreach (var childItem in group.OrderBy(x => x.评分子项))
                {
                    childItem.ID = string.Format("{0}.{1}", parentIndex, subIndex);
                    // Reset first so a tick left over from the previous page is cleared when this
                    // page has no matching key.
                    childItem.IsCheck = false;
                    var page = CurrentPage;
                    if (SelectItem.PageSetDictionary.ContainsKey(page))
                    {
                        var pageOutline = SelectItem.PageSetDictionary[page];
                        foreach (var s in pageOutline)
                        {
                            // A tick needs an exact match of the "评分项_评分子项" key, the same format
                            // DoSetBookMark stores.
                            if (s.Equals(childItem.评分项+"_"+childItem.评分子项))
                            {
                                childItem.IsCheck = true;
                            }
                        }
                    }
                    parentItem.Children.Add(childItem);
                    subIndex++;
                }
                评审点设置.Add(parentItem);
                parentIndex++;
            }
            // Clearing and refilling keeps the same collection instance, so the property is raised
            // explicitly to make the view re-read it.
            SetEnable = false;
            RaisePropertyChanged("评审点设置");
        }
        public PdfBrowser Browser
        {
            get { return _browser; }
            set
            {
                if (Equals(_browser, value)) return;
                _browser = value;
                OnPropertyChanged(nameof(CurrentPage));
                OnPropertyChanged(nameof(SetBookMarkCommond));
                OnPropertyChanged(nameof(Browser));
            }
        }

        /// <summary>
        /// Each get builds a fresh collection holding only the non-null files whose 导入状态 equals
        /// "已导入", so edits to the returned collection do not reach _gmodel.
        /// </summary>
        public ItemsChangeObservableCollection<文件组成> 投标文件组成
        {
            get
            {
                    return new ItemsChangeObservableCollection<文件组成>(_gmodel.文件组成.Where(
                        item =>
                        {
                            if (item != null)
                            {
                                return item.导入状态.Equals("已导入");
                            }

                            return false;
                        }));
            }
            set
            {
                if (Equals(投标文件组成, value)) return;
                OnPropertyChanged(nameof(CloseCommond));
                OnPropertyChanged(nameof(投标文件组成));
            }
        }

        /// <summary>
        /// Replaces the current page's scoring bookmarks in two steps: it first removes the page's
        /// existing "评分点" bookmarks, then adds one bookmark per ticked child, titled with its 评分子项.
        /// The page's entry in PageSetDictionary is overwritten with the ticked keys, so unticking
        /// everything leaves an empty list. Errors are logged and not rethrown.
        /// </summary>
        private void DoSetBookMark()
        {
            try
            {
                List<string> pageOutlines = new List<string>();
                // With no selection the file part becomes "", so the path is just WorkDir.
                string filepath =Path.Combine( _slnService.CurrentSln.WorkDir,SelectItem?.文件路径 ?? "");
                PdfUtil.RemoveBookMark(filepath, "评分点",CurrentPage);
                foreach (var evaluateItem in  评审点设置)
                {
                    foreach (var childItem in evaluateItem.Children)
                    {
                        if (childItem.IsCheck)
                        {
                            pageOutlines.Add(childItem.评分项+"_"+childItem.评分子项);
                            PdfUtil.AddBookMark(filepath, "评分点", childItem.评分子项, CurrentPage);
                        }
                    }
                }
                // Pages of 0 or below are not recorded, although the PDF calls above still run for
                // them.
                if (CurrentPage>0)
                {
                    SelectItem.PageSetDictionary[CurrentPage] = pageOutlines;
                }
                //设置菜单评分点
                var gconfig = _containerProvider.Resolve<GConfig>();
                // Menu error markers are refreshed across the whole menu tree so they reflect the
                // new page assignments.
                foreach (var itemMenu in gconfig.Menus)
                {
                    itemMenu.RefreshError();
                    if (itemMenu.HasItems)
                    {
                        UpdateMenus(itemMenu.Items);
                    }
                }
                // Reloading and rebuilding after the prompt makes the PDF show the new bookmarks
                // and the ticks re-read the stored dictionary.
                _slnService.Success(() =>
                {

                    Browser.Reload(false);
                    Inti();

                }, "当前页评分点已设置成功，请您继续浏览", "系统提示", "知道了");
            }
            catch (Exception e)
            {
                Log.Error("分点设置异常：",e);

            }

        }

        /// <summary>
        /// Depth-first: each node's RefreshError runs before its children are visited.
        /// </summary>
        public void UpdateMenus(ObservableCollection<ItemMenu> Menus)
        {
            foreach (var itemMenu in Menus)
            {
                itemMenu.RefreshError();
                if (itemMenu.HasItems)
                {
                    UpdateMenus(itemMenu.Items);
                }
            }
        }
        /// <summary>
        /// For a file whose 签章状态 is "已签章", the user must confirm first, because changing bookmarks
        /// invalidates the signatures. On confirmation the status becomes "未签章" with count 0. The
        /// signed PDF is then swapped for the copy at the same path plus "bak", and only then are
        /// the bookmarks written.
        /// </summary>
        private void SetBookMarkHandler(object sender)
        {
            try
            {
                if (SelectItem.签章状态.Equals("已签章"))
                {
                    _slnService.ConfirmWarning(() =>
                    {


                        SelectItem.签章状态 = "未签章";
                        SelectItem.签章数量 = 0;
                        string file = Path.Combine( _slnService.CurrentSln.WorkDir,SelectItem.文件路径);
                        if (File.Exists(file))
                        {
                            // Delete comes first because File.Copy without overwrite throws when
                            // the target already exists.
                            File.Delete(file);
                            File.Copy(file + "bak", file);
                            Browser.Reload(false);
                        }

                        DoSetBookMark();


                    }, "当前文件已经签章，设置书签的操作，会删除您已签章的信息，在生成标书前，需要您重新对此文件签章", "系统提示", "知道了");
                }
                else
                {
                    DoSetBookMark();
                }

            }
            catch (Exception e)
            {
                Log.Error("书签确定设置异常:", e);

            }
        }
        public RelayCommand SetBookMarkCommond => new RelayCommand(SetBookMarkHandler);

        /// <summary>
        /// For each child, scans every imported file's PageSetDictionary for pages listing the
        /// child's key and stores that page list under the file name. It also builds a summary in
        /// which only positive pages count: file A on pages 3 and 5 with no pages in B yields
        /// "A[3,5] ". A child found in no file gets "未设置". Menus are refreshed before the full
        /// window closes.
        /// </summary>
        private void CloseHandler(object sender)
        {
            try
            {
                foreach (var evaluateItem in 评审点设置)
                {
                    foreach (var childItem in evaluateItem.Children)
                    {
                        childItem.书签设置结果 = "";
                        foreach (var fileItem in  投标文件组成)
                        {
                            List<int> pageIndexs = new List<int>();
                            bool isExist = false;
                            foreach (var outlineItem in fileItem.PageSetDictionary)
                            {
                                foreach (var item in outlineItem.Value)
                                {
                                    if (item.Equals(childItem.评分项 + "_" + childItem.评分子项))
                                    {
                                        pageIndexs.Add(outlineItem.Key);
                                    }
                                }
                            }
                            childItem.PageSetDictionary[fileItem.文件名称] = pageIndexs;
                            string result = fileItem.文件名称 + "[";
                            foreach (var pageIndex in pageIndexs)
                            {
                                if (pageIndex>0)
                                {
                                    isExist = true;
                                    result = result + pageIndex + ",";
                                }
                            }

                            // Drops the trailing comma, turning "A[3,5," into "A[3,5" before the
                            // bracket is closed.
                            result = result.TrimEnd(',');
                            result = result+ "]";
                            // Files with no positive page would give "name[]" and are left out of
                            // the summary.
                            if (isExist)
                            {
                                childItem.书签设置结果 =
                                    childItem.书签设置结果 + result +" ";
                            }
                        }
                        if (string.IsNullOrEmpty(childItem.书签设置结果))
                        {
                            childItem.书签设置结果 = "未设置";
                        }
                    }
                }

                var gconfig = _containerProvider.Resolve<GConfig>();

                UpdateMenus(gconfig.Menus);
                _slnService.CloseFullWindow();
            }
            catch (Exception exception)
            {
                Log.Error("关闭设置异常：", exception);
            }
        }
        public RelayCommand CloseCommond => new RelayCommand(CloseHandler);
    }
}
