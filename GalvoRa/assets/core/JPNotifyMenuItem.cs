/*
 * Groups six ToolStripMenuItem fields into one struct so they can be passed around as a single
 * value.
 */
using System.Windows.Forms;

namespace GalvoRa.assets.core
{
    /// <summary>
    /// 右击菜单上的控件
    /// </summary>
    public struct JPNotifyMenuItem
    {
        public ToolStripMenuItem
        open,
        add,
        list,
        opt,
        cloud,
        exit;
    }
}
