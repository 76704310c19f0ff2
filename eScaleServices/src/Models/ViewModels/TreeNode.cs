/*
 * Serves as the bindable model for a tree of stores and their scales. Checking a node pushes the
 * same value down its whole subtree. The setters raise PropertyChanged so bound checkboxes and
 * expanders refresh. GetSelectDevList walks the tree to collect the checked scale nodes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace eScaleServices.Models.ViewModels
{
    /// <summary>
    /// 门店/电子秤树节点：门店节点有 CWBM，电子秤节点另有 ElectronicScale
    /// </summary>
    public class TreeNode : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public string CWBM { get; set; }
        public ElectronicScaleInfoDto ElectronicScale { get; set; }
        public ObservableCollection<TreeNode> Children { get; set; } = new ObservableCollection<TreeNode>();

        private bool _isSelected;
        /// <summary>
        /// 勾选时一并勾选下级
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                // Setting a child runs this setter again, so the value reaches every descendant.
                // Nothing flows upward: unchecking one scale leaves its store checked.
                foreach (var child in Children)
                {
                    child.IsSelected = value;
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsExpanded)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 本节点及下级中勾选的电子秤节点
        /// </summary>
        public IEnumerable<TreeNode> GetSelectDevList()
        {
            // Store nodes, which have no ElectronicScale, are never returned. For example, a
            // checked store with two scales yields those two scale nodes, in depth-first order.
            var self = ElectronicScale != null && IsSelected ? new[] { this } : new TreeNode[0];
            return self.Concat(Children.SelectMany(row => row.GetSelectDevList()));
        }

        public override string ToString()
        {
            // Lets controls that show the node as text display its name.
            return Name;
        }
    }
}
