using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// Base of the bindable models and view models.
    /// </summary>
    public class NotifyModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// 投标文件组成的一项：a file of the bid, relative to the solution's work folder.
    /// </summary>
    public class 文件组成 : NotifyModel
    {
        string _文件名称;
        string _文件路径;
        string _类型;
        string _导入状态;
        string _签章状态;
        int _签章数量;

        public string 文件名称
        {
            get => _文件名称;
            set
            {
                if (string.Equals(_文件名称, value)) return;
                _文件名称 = value;
                OnPropertyChanged(nameof(文件名称));
            }
        }
        public string 文件路径
        {
            get => _文件路径;
            set
            {
                if (string.Equals(_文件路径, value)) return;
                _文件路径 = value;
                OnPropertyChanged(nameof(文件路径));
            }
        }
        /// <summary>"明标" files can be sealed.</summary>
        public string 类型
        {
            get => _类型;
            set
            {
                if (string.Equals(_类型, value)) return;
                _类型 = value;
                OnPropertyChanged(nameof(类型));
            }
        }
        /// <summary>"已导入" once the file is imported.</summary>
        public string 导入状态
        {
            get => _导入状态;
            set
            {
                if (string.Equals(_导入状态, value)) return;
                _导入状态 = value;
                OnPropertyChanged(nameof(导入状态));
            }
        }
        /// <summary>"已签章" or "未签章".</summary>
        public string 签章状态
        {
            get => _签章状态;
            set
            {
                if (string.Equals(_签章状态, value)) return;
                _签章状态 = value;
                OnPropertyChanged(nameof(签章状态));
            }
        }
        public int 签章数量
        {
            get => _签章数量;
            set
            {
                if (_签章数量 == value) return;
                _签章数量 = value;
                OnPropertyChanged(nameof(签章数量));
            }
        }
        /// <summary>
        /// Page number -> the "评分项_评分子项" keys marked on that page.
        /// </summary>
        public Dictionary<int, List<string>> PageSetDictionary { get; set; } = new Dictionary<int, List<string>>();
    }

    /// <summary>
    /// 评审项目：a scoring criterion (评分项 / 评分子项), or a group of them in the outline tree.
    /// </summary>
    public class 评审项目 : NotifyModel
    {
        string _id;
        string _评分项;
        string _评分子项;
        bool _isCheck;
        string _书签设置结果;

        public string ID
        {
            get => _id;
            set
            {
                if (string.Equals(_id, value)) return;
                _id = value;
                OnPropertyChanged(nameof(ID));
            }
        }
        public string 评分项
        {
            get => _评分项;
            set
            {
                if (string.Equals(_评分项, value)) return;
                _评分项 = value;
                OnPropertyChanged(nameof(评分项));
            }
        }
        public string 评分子项
        {
            get => _评分子项;
            set
            {
                if (string.Equals(_评分子项, value)) return;
                _评分子项 = value;
                OnPropertyChanged(nameof(评分子项));
            }
        }
        public bool IsCheck
        {
            get => _isCheck;
            set
            {
                if (_isCheck == value) return;
                _isCheck = value;
                OnPropertyChanged(nameof(IsCheck));
            }
        }
        /// <summary>The files and pages marked with this criterion, e.g. "A.pdf[3,7] ", or "未设置".</summary>
        public string 书签设置结果
        {
            get => _书签设置结果;
            set
            {
                if (string.Equals(_书签设置结果, value)) return;
                _书签设置结果 = value;
                OnPropertyChanged(nameof(书签设置结果));
            }
        }
        public ObservableCollection<评审项目> Children { get; } = new ObservableCollection<评审项目>();
        /// <summary>
        /// File name -> the pages marked with this criterion.
        /// </summary>
        public Dictionary<string, List<int>> PageSetDictionary { get; set; } = new Dictionary<string, List<int>>();
    }

    /// <summary>
    /// 开标信息的一项 (compared in ChantMetaDiff).
    /// </summary>
    public class 开标信息 : NotifyModel
    {
    }

    /// <summary>
    /// The editor's document: its criteria and its files.
    /// </summary>
    public class GEditorModel : NotifyModel
    {
        public List<评审项目> 评审项目 { get; set; } = new List<评审项目>();
        public ObservableCollection<文件组成> 文件组成 { get; set; } = new ObservableCollection<文件组成>();
    }
}
