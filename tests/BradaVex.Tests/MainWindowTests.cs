using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BradaVex.ConnectStyle_RS485;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void EveryNavigationEntryShowsItsPagesAndPollList()
        {
            var expected = new Dictionary<string, (System.Type[] pages, List<byte[]> poll)>
            {
                ["连接方式界面"] = (new[] { typeof(Connect) }, Rs485Datalist.Rs485Null),
                ["基础概要信息"] = (new[] { typeof(Summary_Info) }, Rs485Datalist.Get485MainDataList),
                ["详细校准信息"] = (new[] { typeof(Datail_Info) }, Rs485Datalist.Get485DatailList),
                ["保护/报警参数"] = (new[] { typeof(Protection_Parameter), typeof(Alarm_Parameter) }, Rs485Datalist.Rs485Null),
                ["出厂参数"] = (new[] { typeof(Factory_Parameter) }, Rs485Datalist.Rs485Null),
                ["参数读取"] = (new[] { typeof(ReadAllPar) }, Rs485Datalist.Rs485Null),
                ["历史数据"] = (new[] { typeof(Historical_Data) }, Rs485Datalist.Rs485Null),
                ["基本控制"] = (new[] { typeof(System_Control) }, Rs485Datalist.Get48ControlList),
                ["均衡"] = (new[] { typeof(BalanceInfo) }, Rs485Datalist.BalanceList),
                ["CAN通信更新"] = (new[] { typeof(Firmware_Update_CAN) }, Rs485Datalist.Rs485Null),
                ["485通信更新"] = (new[] { typeof(Firmware_Update_RS485) }, Rs485Datalist.Rs485Null),
                ["4G通信更新"] = (new[] { typeof(Update_4G) }, Rs485Datalist.Rs485Null),
                ["4G通信信息"] = (new[] { typeof(Fourth_Generation) }, Rs485Datalist.Get485_4GDataList),
            };
            using (var main = new FCustomMain())
            {
                main.Show();
                var nodes = Flatten(main.uiNavMenu1.Nodes).ToDictionary(n => n.Text);
                foreach (var entry in expected)
                {
                    main.ShowPage(nodes[entry.Key]);
                    // As between a user's clicks, the window's messages run (rows placed from pool threads).
                    SerialLink.Until(() => false, 300);
                    Control view = main.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Single(c => c.Visible && c is TableLayoutPanel);
                    Assert.Equal(entry.Value.pages, view.Controls.Cast<Control>().Select(c => c.GetType()));
                    Assert.Same(entry.Value.poll, Rs485Datalist.Rs485Data);
                }
            }
            Rs485Datalist.ChangeWindow(3);
        }

        private static IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));
        }
    }
}
