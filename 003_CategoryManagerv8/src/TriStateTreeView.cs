using System.Windows.Forms;

namespace CategoryManager.v8
{
    // A tree with check boxes where a check given to a node goes to all its children, and a parent is
    // checked when all its children are.
    public class TriStateTreeView : TreeView
    {
        public enum TriStateStyles
        {
            Standard
        }

        public TriStateStyles TriStateStyleProperty { get; set; } = TriStateStyles.Standard;

        public TriStateTreeView()
        {
            CheckBoxes = true;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (e.Action == TreeViewAction.Unknown)
                return;
            CheckChildren(e.Node);
            for (var parent = e.Node.Parent; parent != null; parent = parent.Parent)
            {
                var all = true;
                foreach (TreeNode child in parent.Nodes)
                    all &= child.Checked;
                if (parent.Checked != all)
                    parent.Checked = all;
            }
        }

        private static void CheckChildren(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Checked != node.Checked)
                    child.Checked = node.Checked;
                CheckChildren(child);
            }
        }
    }
}
