// The example: the WPF shell's part (which is not rebuilt: WPF does not run here) and the
// libraries' caller, as one console program. Run it under X; its dialogs wait for you.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using AxSelviNix;
using AxZenvoTro;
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
using Weltano;

static class Program
{
    /// <summary>
    /// Runs the main thread in a single-threaded apartment, which the ActiveX controls, forms and
    /// message boxes below need.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        // The five fixed arguments come first and at least one mark must follow. With fewer than
        // six arguments the program prints the usage and exits with 2.
        if (args.Length < 6)
        {
            Console.WriteLine("usage: Example.exe <work folder> <bid PDF in it> <page> <stand-ins' data folder> <certificate file> <评分项_评分子项>...");
            return 2;
        }
        string workDir = Path.GetFullPath(args[0]), pdf = args[1], dataDir = Path.GetFullPath(args[3]), certFile = args[4];
        // int.Parse throws on a page that is not a whole number, which ends the program.
        int page = int.Parse(args[2]);
        var marks = args.Skip(5).ToArray();

        // 1. The shell's start: the services in the container, and the sign browser.
        var model = new GEditorModel();
        // Each mark is split at its first underscore: "tech_plan_a" gives 评分项 "tech" and 评分子项
        // "plan_a". With no underscore, IndexOf is -1, so both parts hold the whole mark.
        foreach (var mark in marks)
            model.评审项目.Add(new 评审项目 { 评分项 = mark.Split('_')[0], 评分子项 = mark.Substring(mark.IndexOf('_') + 1) });
        var file = new 文件组成 { 文件名称 = pdf, 文件路径 = pdf, 类型 = "明标", 导入状态 = "已导入", 签章状态 = "未签章" };
        model.文件组成.Add(file);
        var config = new GConfig();
        // The menu shows an error while any criterion's 书签设置结果 is 未设置. The check is evaluated only
        // when RefreshError is called.
        config.Menus.Add(new ItemMenu("评分点设置", () => model.评审项目.Any(x => x.书签设置结果 == "未设置")));
        var sln = new SlnService();
        sln.CurrentSln.WorkDir = workDir;
        var events = new EventAggregator();
        // The model, configuration, solution service and event aggregator are registered before
        // the view models are resolved from this container below.
        var container = new Container();
        container.RegisterInstance(model);
        container.RegisterInstance(config);
        container.RegisterInstance(sln);
        container.RegisterInstance<IEventAggregator>(events);
        // Mono has no COM: there the reader control is its stand-in.
        var reader = Type.GetType("Mono.Runtime") != null ? new AxWeltano_PDFReaderAX_StandIn() : new AxWeltano_PDFReaderAX();
        // Set before SettingOutlineViewModel and SignViewModel are resolved.
        SignBrowerLocator.Current = new PDFReaderSignBrowser(reader, events);

        // 2. Outline marking.
        var outline = container.Resolve<SettingOutlineViewModel>();
        // The file is selected and the window shown before the PDF opens at the requested page.
        // Every child criterion is then checked before the bookmark command runs.
        outline.SelectItem = file;
        sln.ShowFullWindow(outline.Browser, "评分点设置");
        outline.Browser.OpenFile(Path.Combine(workDir, pdf));
        outline.Browser.Page = page;
        foreach (var child in outline.评审点设置.SelectMany(x => x.Children))
            child.IsCheck = true;
        outline.SetBookMarkCommond.Execute(null);
        outline.CloseCommond.Execute(null);
        Console.WriteLine("== outline marking, page " + outline.CurrentPage);
        foreach (var group in outline.评审点设置)
        {
            Console.WriteLine($"{group.ID} {group.评分项}");
            foreach (var child in group.Children)
                Console.WriteLine($"  {child.ID} {child.评分子项} checked={child.IsCheck} 书签设置结果={child.书签设置结果}");
        }
        Console.WriteLine("menu " + config.Menus[0].Title + " error=" + config.Menus[0].HasError);
        // Lists each bookmark under the 评分点 parent with its 1-based page, or -1 when PageOf
        // matches no page.
        using (var doc = PdfReader.Open(Path.Combine(workDir, pdf), PdfDocumentOpenMode.Import))
            foreach (var mark in doc.Outlines.Where(o => o.Title == "评分点").SelectMany(o => o.Outlines))
                Console.WriteLine($"bookmark 评分点/{mark.Title} -> page {PdfUtil.PageOf(doc, mark)}");

        // 3. Sealing.
        reader.SignEvent += (s, e) => Console.WriteLine("reader SignEvent: " + e.res);
        // The file is selected and opened, then sealed and saved. Its 签章状态 and 签章数量 are printed
        // after the save.
        var sign = container.Resolve<SignViewModel>();
        sign.SelectedItem = file;
        Console.WriteLine("== sealing, CanSign=" + sign.CanSign + ", opened=" + sign.OpenFile(Path.Combine(workDir, pdf)));
        sign.SignCommond.Execute(null);
        sign.SaveSignCommond.Execute(null);
        Console.WriteLine($"签章状态={file.签章状态} 签章数量={file.签章数量}");
        sign.CloseFile();

        // 4. The PKI USB key and the cloud key.
        Environment.SetEnvironmentVariable("WELTANO_STUB_DATA", dataDir);
        var cert = new WeltanoPkiLib.Certificate(certFile);
        var cloud = WeltanoTALRARIAInterop.Get();
        cloud.MountAllCloudKeyWithNoLogin("{}");
        Console.WriteLine("== PKI, GetSeal=" + cloud.GetSeal(cert));
        foreach (var seal in cloud.m_sealInfo)
            Console.WriteLine($"seal {seal.Key}: {seal.Value.Length} bytes");
        // The SHA-256 of the whole file is 32 bytes. When signHash returns null, a placeholder
        // text is printed instead.
        var hash = SHA256.Create().ComputeHash(File.ReadAllBytes(Path.Combine(workDir, pdf)));
        Console.WriteLine("signHash: " + (WeltanoInterop.Get().signHash(cert, hash) ?? "(no key for this certificate)"));
        // Unmounts the cloud key mounted above, once the seal list and the hash signature are
        // done.
        cloud.UnMountCloudKey();

        // 5. The TALRARIA host's events, reported in the control's place as COM would.
        var talraria = new AxWeltano_PDFReaderAX_TALRARIA();
        talraria.SignEvent += (s, e) => Console.WriteLine("TALRARIA SignEvent: " + e.res);
        // Calls SignEvent directly on a multicaster built over the host, which raises the host's
        // SignEvent handler with the page JSON. For page 3 this is {"page":3}.
        new AxWeltano_PDFReaderAX_TALRARIAEventMulticaster(talraria).SignEvent("{\"page\":" + page + "}");
        // Reached only after every step above has run without throwing.
        return 0;
    }
}
