using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AxSelviNix;
using BidderEditor.ViewModels;
using Core.Events;
using Core.Model;
using Core.Services;
using Core.UI.Pdf;
using Core.Utils;
using Prism.Events;
using Prism.Ioc;
using Xunit;

namespace Tests
{
    public class SignTests
    {
        readonly string _dir = User.NewFolder();
        readonly SlnService _sln = new SlnService();
        readonly EventAggregator _events = new EventAggregator();
        readonly AxWeltano_PDFReaderAX_StandIn _reader = new AxWeltano_PDFReaderAX_StandIn();
        readonly List<string> _reports = new List<string>();
        readonly 文件组成 _file = new 文件组成 { 文件名称 = "A.pdf", 文件路径 = "A.pdf", 类型 = "明标", 签章状态 = "未签章" };
        readonly string _pdf;
        readonly SignViewModel _vm;

        public SignTests()
        {
            _sln.CurrentSln.WorkDir = _dir;
            _pdf = User.NewPdf(Path.Combine(_dir, "A.pdf"), 3);
            _reader.SignEvent += (s, e) => _reports.Add(e.res);
            // The locator is static, so each test sets it to its own reader and aggregator,
            // replacing whatever an earlier test left.
            SignBrowerLocator.Current = new PDFReaderSignBrowser(_reader, _events);
            var container = new Container();
            container.RegisterInstance(_sln);
            container.RegisterInstance<IEventAggregator>(_events);
            // Only the solution service and the aggregator are registered; the container builds
            // every other constructor parameter.
            _vm = container.Resolve<SignViewModel>();
            _vm.SelectedItem = _file;
        }

        [Fact]
        public void OpenAndCloseTheSelectedFile()
        {
            Assert.False(_vm.OpenFile(Path.Combine(_dir, "missing.pdf")));
            Assert.True(_vm.OpenFile(_pdf));
            Assert.True(_vm.NeedExternalSignBtn && _vm.NeedSaveBtn);
            Assert.Equal(3, _reader.GetPageCount());
            // The second close returns false because no file is open any more.
            Assert.True(_vm.CloseFile());
            Assert.False(_vm.CloseFile());
        }

        [Fact]
        public void CommandsSealThroughTheReaderAndSaveMarksTheFileSealed()
        {
            _vm.OpenFile(_pdf);
            _vm.SignCommond.Execute(null);
            _vm.BatchSignCommond.Execute(null);
            Assert.Equal(new[] { "{\"page\":1}", "{\"page\":1}", "{\"page\":2}", "{\"page\":3}" }, _reports);
            var saved = new List<string>();
            _events.GetEvent<SecurityEvent>().Subscribe(saved.Add);
            // Overwrites the file on disk after opening it. The save must write the reader's kept
            // bytes back, which the %PDF check at the end proves.
            File.WriteAllText(_pdf, "changed after opening");

            Assert.Equal(1, User.Answering(() => _vm.SaveSignCommond.Execute(null), DialogResult.OK));
            Assert.Equal("已签章", _file.签章状态);
            // The count is the reader's four seals.
            Assert.Equal(4, _file.签章数量);
            // One notice, with the path escaped by Uri.EscapeDataString.
            Assert.Equal(new[] { "security://PdfSaved?path=" + Uri.EscapeDataString(_pdf) }, saved);
            Assert.StartsWith("%PDF", File.ReadAllText(_pdf));
        }

        [Fact]
        public void SaveWithoutASealMarksTheFileUnsealed()
        {
            // Saving with no seal resets an earlier sealed state and count.
            _file.签章状态 = "已签章";
            _file.签章数量 = 2;
            _vm.OpenFile(_pdf);
            Assert.Equal(1, User.Answering(() => _vm.SaveSignCommond.Execute(null), DialogResult.OK));
            Assert.Equal("未签章", _file.签章状态);
            Assert.Equal(0, _file.签章数量);
        }

        [Fact]
        public void OnlyAPdfSavedNoticeForTheSelectedFileCounts()
        {
            _vm.OpenFile(_pdf);
            _vm.SignCommond.Execute(null);
            var security = _events.GetEvent<SecurityEvent>();
            int shown = User.Answering(() =>
            {
                // A save notice for another file and a print notice for this one both show no
                // dialog and leave the state.
                security.Publish("security://PdfSaved?path=" + Uri.EscapeDataString(Path.Combine(_dir, "B.pdf")));
                security.Publish("security://PdfPrinted?path=" + Uri.EscapeDataString(_pdf));
            }, DialogResult.OK);
            Assert.Equal(0, shown);
            Assert.Equal("未签章", _file.签章状态);
        }

        [Fact]
        public void OnlyASelectedOpenBidCanBeSigned()
        {
            Assert.True(_vm.CanSign);
            // A "暗标" file cannot be signed, nor can anything with no selection.
            _file.类型 = "暗标";
            Assert.False(_vm.CanSign);
            _vm.SelectedItem = null;
            Assert.False(_vm.CanSign);
        }

        [Fact]
        public void SignSettingsComeFromTheIniNamedAfterTheAssembly()
        {
            // These come from an ini file named after the test assembly. A key it lacks reads as
            // "".
            Assert.Equal("bid-editor", SignViewModel.appId);
            Assert.Equal("k-123", SignViewModel.appKey);
            Assert.Equal("http://127.0.0.1:8080/sign", SignViewModel.serviceUrl);
            Assert.Equal("", SignViewModel.signBrowser);
            // A missing ini file gives back the default.
            Assert.Equal("", IniUtil.Get(Path.Combine(_dir, "none.ini"), "AppID", ""));
        }
    }
}
