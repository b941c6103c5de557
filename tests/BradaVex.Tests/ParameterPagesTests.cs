using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BradaVex.Class;
using BradaVex.Forms;
using Sunny.UI;
using Xunit;

namespace BradaVex.Tests
{
    /// <summary>The parameter pages against the pack stand-in on the RS485 link.</summary>
    public class ParameterPagesTests
    {
        private static SerialLink Link(params string[] extraValues)
        {
            string values = Path.GetTempFileName();
            File.WriteAllLines(values, File.ReadAllLines("../../../../../stubs/pack.values").Concat(extraValues));
            var link = SerialLink.Start(values);
            link.Connect(3);
            return link;
        }

        private static void Call(object page, string handler, params object[] args)
        {
            page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        /// <summary>Clicks a row's Read (D_读取) or Set (D_设置) button.</summary>
        private static void Press(Control row, string key)
        {
            Button button = row.Controls[0].Controls.OfType<Button>().First(b => b.Text == Language.SelectLanguage(key));
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Shows the page once its worker thread has placed every row: shown earlier, rows placed
        /// during the showing get their handles on that thread and no later Invoke reaches them.
        /// </summary>
        private static void ShowBuilt(Form page, Func<Control[]> rows, int count)
        {
            Func<bool> placed = () => { try { return rows().Count(r => r.Parent != null) == count; } catch (InvalidOperationException) { return false; } };
            Assert.True(SerialLink.Until(placed));
            page.Show();
        }

        /// <summary>Closes the message boxes the code opens (set acknowledgements) while a test waits.</summary>
        private static Timer CloseMessageBoxes()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()) f.Close(); };
            timer.Start();
            return timer;
        }

        [Fact]
        public void ProtectionRowsReadSetAndReadAll()
        {
            using (var link = Link())
            using (var page = new Protection_Parameter())
            {
                ShowBuilt(page, () => page.保护Controls.Values.Concat(page.报警Controls.Values).ToArray(), 93);
                Assert.True(SerialLink.Until(() => Protection_Parameter.protection_Parameter == page));
                Press(page.保护Controls[1], "D_读取");
                Assert.True(SerialLink.Until(() => page.保护Controls[1].ValueTextBox == "3650"));
                page.保护Controls[2].ValueTextBox = "3500";
                Press(page.保护Controls[2], "D_设置");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.2") == "3500"));
                page.保护Controls[2].ValueTextBox = "";
                Call(page, "btnStatus_Protection_Param_Get_Click");
                Assert.True(SerialLink.Until(() => page.保护Controls.Values.Concat(page.报警Controls.Values).All(r => r.ValueTextBox != ""), 15000));
                Assert.Equal("3500", page.保护Controls[2].ValueTextBox);
                Protection_Parameter.protection_Parameter = null;
            }
        }

        [Fact]
        public void AlarmPageReadsTheBlockAndSetsOne()
        {
            using (var link = Link("par.60 = 3600"))
            using (var page = new Alarm_Parameter())
            using (CloseMessageBoxes())
            {
                page.Show();
                var grid = (DataGridView)typeof(Alarm_Parameter).GetField("DataGridView_Alarm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
                Call(page, "btnStatus_Alarm_Param_Get_Click");
                Assert.True(SerialLink.Until(() => $"{grid.Rows[0].Cells[1].Value}" == "3600", 10000));
                Assert.Equal("0", $"{grid.Rows[1].Cells[1].Value}");
                grid.Rows[1].Cells[1].Value = "3400";
                Call(page, "DataGridView_Alarm_CellContentClick", grid, new DataGridViewCellEventArgs(3, 1));
                // 3400 goes out as the integer 48 0D 00 00.
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.61") == "3400"));
            }
        }

        [Fact]
        public void FactoryPageParametersBaseRowsVersionAndReset()
        {
            using (var link = Link("par.137 = 19200"))
            using (var page = new Factory_Parameter())
            {
                ShowBuilt(page, () => page.Factory_ParameterControls.Values.Concat(page.Factory_ParameterBaseControls.Values).ToArray(), 43);
                UserControlFactory_Parameter number = page.Factory_ParameterControls[130], combo = page.Factory_ParameterControls[137];
                Press(combo, "D_读取");
                Assert.True(SerialLink.Until(() => combo.ValueCmbIndex == 3));
                combo.ValueCmbIndex = 2;
                number.ValueTextBox = "2800";
                Press(combo, "D_设置");
                Press(number, "D_设置");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.137") == "9600" && link.Pack.Values.Get("par.130") == "2800"));

                // Base rows, a new BMS SN and factory mode on (0x89, read back as 工厂模式).
                Call(page, "Button_Factory_Param_Get_Click");
                var baseRows = page.Factory_ParameterBaseControls;
                Assert.True(SerialLink.Until(() => baseRows[86].ValueTextBox == "787986662345" && baseRows[135].ValueTextBox == "PACK0000000001"
                    && baseRows[98].ValueTextBox == "240101" && baseRows[113].ValueTextBox == "12" && baseRows[110].ValueCmbIndex == 1 && number.ValueTextBox == "2800", 10000));
                baseRows[86].ValueTextBox = "787986650777";
                baseRows[110].ValueCmbIndex = 0;
                Press(baseRows[86], "D_设置");
                Press(baseRows[110], "D_设置");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("sn") == "777" && link.Pack.Values.Get("factory_mode") == "137"));
                baseRows[86].ValueTextBox = "";
                baseRows[110].ValueCmbIndex = 1;
                Press(baseRows[86], "D_读取");
                Press(baseRows[110], "D_读取");
                Assert.True(SerialLink.Until(() => baseRows[86].ValueTextBox == "787986650777" && baseRows[110].ValueCmbIndex == 0));

                // Parameter version: read, write, read back.
                Call(page, "BtnGetParVersion_Click");
                Assert.True(SerialLink.Until(() => page.uiTextBox1.Text == "NOVA48V1" && page.uiTextBox2.Text == "1"));
                page.uiTextBox1.Text = "TESTPACK";
                page.uiTextBox2.Text = "7";
                Call(page, "BtnSetParVersion_Click");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par_version").StartsWith("TESTPACK0100007")));
                page.uiTextBox2.Text = "";
                Call(page, "BtnGetParVersion_Click");
                Assert.True(SerialLink.Until(() => page.uiTextBox2.Text == "7"));

                // Restoring the system parameters forgets 130 and 137, not the SN.
                page.uiComboBox2.SelectedIndex = 1;
                Call(page, "BtnInitFactoryData_Click");
                Assert.True(SerialLink.Until(() => link.Pack.Values.Get("par.137") == "19200" && link.Pack.Values.Get("par.130") == ""));
                Assert.Equal("777", link.Pack.Values.Get("sn"));
                Factory_Parameter.factory_Parameter = null;
            }
        }
    }
}
