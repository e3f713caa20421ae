/*
 * Exercises SettingOutlineViewModel, which builds a two-level criteria tree from the model's 评审项目
 * and checks the entries marked on the PDF page shown. For the checked entries on the current page
 * it writes bookmarks under a "评分点" parent in the file. It also stores page-to-key lists in the
 * file's PageSetDictionary, and refreshes the configured menus. Other tests cover a sealed file,
 * which needs confirmation and restores a backup, failures going to the log, and page 0. On close
 * it sums the marks of every imported file per criterion.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxSelviNix;
using BidderEditor.ViewModels;
using Core.Common;
using Core.Model;
using Core.Services;
using Core.UI.Nav;
using Core.UI.Pdf;
using Core.Utils;
using PdfSharp.Pdf.IO;
using Prism.Events;
using Prism.Ioc;
using Xunit;

namespace Tests
{
    public class OutlineTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder, which becomes
        /// the solution's WorkDir.
        /// </summary>
        readonly string _dir = User.NewFolder();
        readonly GEditorModel _model = new GEditorModel();
        readonly GConfig _config = new GConfig();
        readonly SlnService _sln = new SlnService();
        readonly Container _container = new Container();
        readonly List<string> _refreshed = new List<string>();
        readonly 文件组成 _file;

        public OutlineTests()
        {
            _sln.CurrentSln.WorkDir = _dir;
            // Added out of order; the tree still lists 商务's children as 1业绩 then 2资质.
            foreach (var (item, sub) in new[] { ("商务", "2资质"), ("技术", "1方案"), ("商务", "1业绩") })
                _model.评审项目.Add(new 评审项目 { 评分项 = item, 评分子项 = sub });
            _file = new 文件组成 { 文件名称 = "A.pdf", 文件路径 = "A.pdf", 导入状态 = "已导入", 签章状态 = "未签章" };
            _model.文件组成.Add(_file);
            User.NewPdf(Path.Combine(_dir, "A.pdf"), 3);
            // Each callback records its menu's name, so a test can see that both menus were
            // refreshed, parent first. SetBookMarksReplacesTheMarksOfThePage expects the child,
            // whose callback returns true, to end with HasError set.
            var menu = new ItemMenu("评分点", () => { _refreshed.Add("评分点"); return false; });
            menu.Items.Add(new ItemMenu("书签", () => { _refreshed.Add("书签"); return true; }));
            _config.Menus.Add(menu);
            // Registered instances are shared with every view model the container builds; any
            // other constructor parameter is built afresh.
            _container.RegisterInstance(_model);
            _container.RegisterInstance(_config);
            _container.RegisterInstance(_sln);
            _container.RegisterInstance<IEventAggregator>(new EventAggregator());
        }

        /// <summary>
        /// The file is selected before it is opened. Only then is the page set, so the checks can
        /// follow the page shown.
        /// </summary>
        SettingOutlineViewModel OpenOnPage(int page)
        {
            var vm = _container.Resolve<SettingOutlineViewModel>();
            vm.SelectItem = _file;
            vm.Browser.OpenFile(Path.Combine(_dir, _file.文件路径));
            vm.Browser.Page = page;
            return vm;
        }

        /// <summary>
        /// Finds a sub item by its dotted ID across all groups; Single throws if it is missing or
        /// repeated.
        /// </summary>
        static 评审项目 Child(SettingOutlineViewModel vm, string id) =>
            vm.评审点设置.SelectMany(x => x.Children).Single(x => x.ID == id);

        /// <summary>
        /// Lists the children of every top-level "评分点" outline as "title@page".
        /// </summary>
        List<string> Bookmarks()
        {
            using (var doc = PdfReader.Open(Path.Combine(_dir, _file.文件路径), PdfDocumentOpenMode.Modify))
                return doc.Outlines.Where(o => o.Title == "评分点").SelectMany(o => o.Outlines)
                    .Select(o => o.Title + "@" + PdfUtil.PageOf(doc, o)).ToList();
        }

        [Fact]
        public void CriteriaTreeShowsTheMarksOfThePageShown()
        {
            // Keys are 评分项 and 评分子项 joined by an underscore.
            _file.PageSetDictionary[2] = new List<string> { "商务_2资质" };
            var vm = OpenOnPage(2);
            Assert.Equal(new[] { "1:商务", "2:技术" }, vm.评审点设置.Select(x => x.ID + ":" + x.评分项));
            Assert.Equal(new[] { "1.1:1业绩", "1.2:2资质" }, vm.评审点设置[0].Children.Select(x => x.ID + ":" + x.评分子项));
            Assert.Equal("2.1", vm.评审点设置[1].Children.Single().ID);
            // Only 1.2 matches the key stored for page 2.
            Assert.True(Child(vm, "1.2").IsCheck);
            Assert.False(Child(vm, "1.1").IsCheck || Child(vm, "2.1").IsCheck);
            // Page 3 has no entry, so moving there clears the check.
            vm.Browser.Page = 3;
            Assert.False(Child(vm, "1.2").IsCheck);
        }

        [Fact]
        public void SetBookMarksReplacesTheMarksOfThePage()
        {
            var pdf = Path.Combine(_dir, "A.pdf");
            // One old mark on the page that will be reset, and one on another page that must
            // survive.
            PdfUtil.AddBookMark(pdf, "评分点", "旧", 2);
            PdfUtil.AddBookMark(pdf, "评分点", "别页", 3);
            var vm = OpenOnPage(2);
            Child(vm, "1.1").IsCheck = true;
            Child(vm, "2.1").IsCheck = true;
            // Answering returns how many message boxes the action showed, each answered with the
            // given result; here one.
            Assert.Equal(1, User.Answering(() => vm.SetBookMarkCommond.Execute(null), DialogResult.OK));
            // "旧" on page 2 is dropped and "别页" on page 3 kept. The two checked items are added
            // for page 2, in tree order.
            Assert.Equal(new[] { "别页@3", "1业绩@2", "1方案@2" }, Bookmarks());
            // The page's list is replaced, not appended to.
            Assert.Equal(new[] { "商务_1业绩", "技术_1方案" }, _file.PageSetDictionary[2]);
            Assert.Equal(new[] { "评分点", "书签" }, _refreshed);
            Assert.True(_config.Menus[0].Items[0].HasError);
            // The page and the checks stay as they were after saving.
            Assert.Equal(2, vm.CurrentPage);
            Assert.True(Child(vm, "1.1").IsCheck && Child(vm, "2.1").IsCheck);

            // Unchecking and saving again removes that item's bookmark and key.
            Child(vm, "1.1").IsCheck = false;
            User.Answering(() => vm.SetBookMarkCommond.Execute(null), DialogResult.OK);
            Assert.Equal(new[] { "别页@3", "1方案@2" }, Bookmarks());
            Assert.Equal(new[] { "技术_1方案" }, _file.PageSetDictionary[2]);
        }

        [Fact]
        public void SetBookMarksOnASealedFileRestoresItsBackupWhenConfirmed()
        {
            var vm = OpenOnPage(2);
            Child(vm, "1.1").IsCheck = true;
            Child(vm, "2.1").IsCheck = true;
            User.Answering(() => vm.SetBookMarkCommond.Execute(null), DialogResult.OK);
            SignBrowerLocator.Current = new PDFReaderSignBrowser(new AxWeltano_PDFReaderAX_StandIn(), _container.Resolve<IEventAggregator>());
            var sign = _container.Resolve<SignViewModel>();
            sign.SelectedItem = _file;
            sign.OpenFile(Path.Combine(_dir, "A.pdf"));
            sign.SignCommond.Execute(null);
            User.Answering(() => sign.SaveSignCommond.Execute(null), DialogResult.OK);
            Assert.Equal("已签章", _file.签章状态);
            vm.Browser.Page = 3;
            Child(vm, "1.2").IsCheck = true;

            // On a sealed file one dialog is shown; Cancel leaves the seal state and the bookmarks
            // untouched.
            Assert.Equal(1, User.Answering(() => vm.SetBookMarkCommond.Execute(null), DialogResult.Cancel));
            Assert.Equal("已签章", _file.签章状态);
            Assert.Equal(new[] { "1业绩@2", "1方案@2" }, Bookmarks());

            // Confirming shows a second dialog. The file goes back to 未签章 with no seals, keeps the
            // page-2 marks set before sealing, and gains the new page-3 one.
            Assert.Equal(2, User.Answering(() => vm.SetBookMarkCommond.Execute(null), DialogResult.OK));
            Assert.Equal("未签章", _file.签章状态);
            Assert.Equal(0, _file.签章数量);
            Assert.Equal(new[] { "1业绩@2", "1方案@2", "2资质@3" }, Bookmarks());
        }

        [Fact]
        public void SetBookMarksWithoutABackupIsLoggedNotThrown()
        {
            // Marked sealed without ever being sealed, so no backup exists. The failure is logged
            // with the message checked below, and nothing is stored.
            _file.签章状态 = "已签章";
            var vm = OpenOnPage(2);
            Assert.Equal(1, User.Answering(() => vm.SetBookMarkCommond.Execute(null), DialogResult.OK));
            Assert.Empty(_file.PageSetDictionary);
            Assert.Contains("书签确定设置异常", File.ReadAllText(Log.FilePath));
        }

        [Fact]
        public void PageZeroIsNotStored()
        {
            // Inti runs without a file opened, so the current page is 0.
            var vm = _container.Resolve<SettingOutlineViewModel>();
            vm.SelectItem = _file;
            vm.Inti();
            Assert.Equal(1, User.Answering(() => vm.SetBookMarkCommond.Execute(null), DialogResult.OK));
            // Saving on page 0 still shows one dialog but stores no entry.
            Assert.Empty(_file.PageSetDictionary);
        }

        [Fact]
        public void CloseSumsUpEachCriterionOverTheImportedFiles()
        {
            _file.PageSetDictionary[3] = new List<string> { "商务_1业绩" };
            _file.PageSetDictionary[7] = new List<string> { "商务_1业绩", "技术_1方案" };
            // A page-0 entry is counted in the criterion's PageSetDictionary but not in its result
            // text.
            _file.PageSetDictionary[0] = new List<string> { "商务_2资质" };
            var b = new 文件组成 { 文件名称 = "B.pdf", 导入状态 = "已导入" };
            b.PageSetDictionary[2] = new List<string> { "商务_1业绩" };
            // Not imported, so its page-5 mark is left out of every sum.
            var c = new 文件组成 { 文件名称 = "C.pdf", 导入状态 = "未导入" };
            c.PageSetDictionary[5] = new List<string> { "技术_1方案" };
            _model.文件组成.Add(b);
            _model.文件组成.Add(c);
            var vm = OpenOnPage(1);
            // Opens one form hosting the browser; CloseCommond must close it.
            _sln.ShowFullWindow(vm.Browser, "书签设置");
            Assert.Single(Application.OpenForms);

            vm.CloseCommond.Execute(null);
            // Each file's name is followed by its pages in brackets and a space. 1业绩 is on pages 3
            // and 7 of A and page 2 of B, giving "A.pdf[3,7] B.pdf[2] ".
            Assert.Equal("A.pdf[3,7] B.pdf[2] ", Child(vm, "1.1").书签设置结果);
            Assert.Equal("A.pdf[7] ", Child(vm, "2.1").书签设置结果);
            // 2资质 appears only on page 0, so the text stays "未设置" while the dictionary below still
            // holds 0.
            Assert.Equal("未设置", Child(vm, "1.2").书签设置结果);
            Assert.Equal(new[] { "A.pdf", "B.pdf" }, Child(vm, "1.1").PageSetDictionary.Keys);
            Assert.Equal(new[] { 3, 7 }, Child(vm, "1.1").PageSetDictionary["A.pdf"]);
            Assert.Equal(new[] { 0 }, Child(vm, "1.2").PageSetDictionary["A.pdf"]);
            Assert.Equal(new[] { "评分点", "书签" }, _refreshed);
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void OnlyImportedFilesAreListed()
        {
            _model.文件组成.Add(new 文件组成 { 文件名称 = "B.pdf", 导入状态 = "未导入" });
            // Null entries and files not imported are both skipped.
            _model.文件组成.Add(null);
            var vm = _container.Resolve<SettingOutlineViewModel>();
            Assert.Equal(new[] { _file }, vm.投标文件组成);
        }
    }
}
