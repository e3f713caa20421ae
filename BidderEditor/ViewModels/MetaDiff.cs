/*
 * Row view models for a side-by-side comparison of project fields, bid-file parts, bid-opening
 * entries and review items, where each row keeps an old value beside a current one. Each row
 * exposes a ChangedState text, "无更新" or "有更新", that its getter recomputes from those values on
 * every read. Every setter returns early when the value is unchanged; otherwise it stores the
 * field first and then raises its notifications. Setters whose values feed ChangedState also raise
 * ChangedState, so bound views re-read it. Src keeps the underlying model object for the row.
 */
using Core.Model;

namespace BidderEditor.ViewModels
{
        /// <summary>
        /// Base for diff rows; setters raise notifications only on an actual change, compared by
        /// ordinal string equality.
        /// </summary>
        public class BaseDiff:NotifyModel
        {
            string _name;
            int _diffType;

            public string Name
            {
                get => _name;
                set
                {
                    // The static string.Equals is null-aware: null against null counts as equal,
                    // but null against "" does not, so setting "" on a null name still raises both
                    // notifications.
                    if (string.Equals(_name, value))
                        return;

                    _name = value;
                    // The rows' ChangedState compares their old name with Name.
                    OnPropertyChanged("ChangedState");
                    OnPropertyChanged(nameof(Name));
                }
            }
            public int DiffType
            {
                get => _diffType;
                set
                {
                    // DiffType is not read by any ChangedState getter shown here, so only its own
                    // notification is raised.
                    if (_diffType == value) return ;

                    _diffType = value;
                    OnPropertyChanged(nameof(DiffType));
                }
            }
        }
        /// <summary>
        /// 项目的差异
        /// </summary>
        public class ProjectInfoDiff:BaseDiff
        {
            string _oldValue; 
            string _newValue; 
            /// <summary>
            /// Compares by value through string ==; two nulls count as "无更新".
            /// </summary>
            public string ChangedState
            {
                get
                {
                    // Name from the base class takes no part in this comparison. Its setter still
                    // raises ChangedState, which only makes bindings re-read an unchanged result.
                    // For example, OldValue "a" with NewValue null gives "有更新", and so does null
                    // against "".
                    if (OldValue == NewValue) return "无更新";
                    return "有更新";
                }
            }
           
            public string OldValue
            {
                get => _oldValue;
                set
                {
                    if (string.Equals(_oldValue, value))
                         return;

                    // The field is written before the notifications, so handlers that read
                    // ChangedState during the event already see the new value.
                    _oldValue = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(OldValue));
                }
            }
            public string NewValue
            {
                get => _newValue;
                set
                {
                    if (string.Equals(_newValue, value))
                        return;

                    _newValue = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(NewValue));
                }
            }
        }
        /// <summary>
        /// 投标文件组成的差异
        /// </summary>
        public class BiddingDocMetaDiff:BaseDiff
        {
            string _fileId;
            string _oldName;

            string _oldFileType;
            string _newFileType;
            文件组成 _src;
            public string fileId
            {
                get => _fileId;
                set
                {
                    // fileId is not part of ChangedState, so only its own notification is raised.
                    if (string.Equals(_fileId, value))
                        return;

                    _fileId = value;
                    OnPropertyChanged(nameof(fileId));
                }
            }
            public string OldName
            {
                get => _oldName;
                set
                {
                    // OldName pairs with the base Name (the current name) in ChangedState, so a
                    // change on either side re-raises ChangedState.
                    if (string.Equals(_oldName, value))
                        return;

                    _oldName = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(OldName));
                }
            }
            public string OldFileType
            {
                get => _oldFileType;
                set
                {
                    if (string.Equals(_oldFileType, value))
                        return;

                    _oldFileType = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(OldFileType));
                }
            }
            public string NewFileType
            {
                get => _newFileType;
                set
                {
                    if (string.Equals(_newFileType, value))
                        return;

                    _newFileType = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(NewFileType));
                }
            }
            public 文件组成 Src
            {
                get => _src;
                set
                {
                    // object.Equals uses the model type's own Equals if it overrides it, otherwise
                    // reference identity. Src takes no part in ChangedState.
                    if (Equals(_src, value)) return;

                    _src = value;
                    OnPropertyChanged(nameof(Src));
                }
            }
            /// <summary>
            /// Name is treated as the new name: a row shows "有更新" when the type or the name differs
            /// from its old value.
            /// </summary>
            public string ChangedState
            {
                get
                {
                    // Both pairs must match for "无更新". For example, OldFileType "x" and
                    // NewFileType "x" with OldName "A" and Name "B" give "有更新", because the names
                    // differ. Two nulls in a pair count as equal.
                    if (OldFileType == NewFileType&& OldName == Name) return "无更新";
                    return "有更新";
                }
            }
        }
        /// <summary>
        /// 开标信息的对比
        /// </summary>
        public class ChantMetaDiff:BaseDiff
        {
            string _fileId;
            string _oldName;

            string _oldDataType;
            string _newDataType;
            开标信息 _src;
            public string fileId
            {
                get => _fileId;
                set
                {
                    // Same early-return rule as the other setters; the id is kept for the row but
                    // does not influence ChangedState.
                    if (string.Equals(_fileId, value))
                        return;

                    _fileId = value;
                    OnPropertyChanged(nameof(fileId));
                }
            }
            public string OldName
            {
                get => _oldName;
                set
                {
                    if (string.Equals(_oldName, value))
                        return;

                    _oldName = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(OldName));
                }
            }
            public string OldDataType
            {
                get => _oldDataType;
                set
                {
                    // The data-type pair plays the same role here that the file-type pair plays in
                    // BiddingDocMetaDiff; both sides raise ChangedState.
                    if (string.Equals(_oldDataType, value))
                        return;

                    _oldDataType = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(OldDataType));
                }
            }
            public string NewDataType
            {
                get => _newDataType;
                set
                {
                    if (string.Equals(_newDataType, value))
                        return;

                    _newDataType = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(NewDataType));
                }
            }
            public 开标信息 Src
            {
                get => _src;
                set
                {
                    // As in the other rows, Src is compared with object.Equals and raises only its
                    // own notification.
                    if (Equals(_src, value)) return;

                    _src = value;
                    OnPropertyChanged(nameof(Src));
                }
            }
            public string ChangedState
            {
                get
                {
                    // For example, OldDataType "t" and NewDataType "t" with OldName "A" and Name
                    // "A" give "无更新". Changing Name to "B" through the base setter raises
                    // ChangedState, which then reads "有更新".
                    if (OldDataType == NewDataType && OldName == Name) return "无更新";
                    return "有更新";
                }
            }
        }
        /// <summary>
        /// 评审项目的对比
        /// </summary>
        public class ReviewItemMetaDiff:BaseDiff
        {
            string _fileId;
            string _oldName;
            string _newName;

            string _oldSubName;
            string _newSubName;
            评审项目 _src;
            public string fileId
            {
                get => _fileId;
                set
                {
                    // Not part of the comparison, so only fileId itself is announced.
                    if (string.Equals(_fileId, value))
                        return;

                    _fileId = value;
                    OnPropertyChanged(nameof(fileId));
                }
            }
            public string OldName
            {
                get => _oldName;
                set
                {
                    if (string.Equals(_oldName, value))
                        return;

                    _oldName = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(OldName));
                }
            }
            /// <summary>
            /// Unlike the other setters this does not raise ChangedState, because ChangedState
            /// compares OldName with Name, not with NewName.
            /// </summary>
            public string NewName
            {
                get => _newName;
                set
                {
                    if (string.Equals(_newName, value))
                        return;

                    _newName = value;
                    OnPropertyChanged(nameof(NewName));
                }
            }
            public string OldSubName
            {
                get => _oldSubName;
                set
                {
                    // Both sub-name setters raise ChangedState because the getter compares
                    // OldSubName with NewSubName directly.
                    if (string.Equals(_oldSubName, value))
                        return;

                    _oldSubName = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(OldSubName));
                }
            }
            public string NewSubName
            {
                get => _newSubName;
                set
                {
                    if (string.Equals(_newSubName, value))
                        return;

                    _newSubName = value;
                    OnPropertyChanged(nameof(ChangedState));
                    OnPropertyChanged(nameof(NewSubName));
                }
            }
            public 评审项目 Src
            {
                get => _src;
                set
                {
                    // Object equality as in the sibling rows; Src does not change the computed
                    // state.
                    if (Equals(_src, value)) return;

                    _src = value;
                    OnPropertyChanged(nameof(Src));
                }
            }
            public string ChangedState
            {
                get
                {
                    // The sub-name is compared old versus new, but the main name is compared
                    // against Name; NewName does not take part.
                    if (OldSubName == NewSubName && OldName == Name) return "无更新";
                    // Reached when either pair differs. For example, OldSubName "a" and NewSubName
                    // "a" with OldName "x" and Name "y" give "有更新", whatever NewName holds.
                    return "有更新";
                }
            }
        }
    
}
