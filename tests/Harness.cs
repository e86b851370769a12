/*
 * Runs each test body on a single STA thread that pumps WinForms messages, and gives each body a
 * fresh database filled with rows plus a shown PMain wired to it. Ui.Run queues the body, blocks
 * the caller until it ends, and rethrows any failure with its stack. Session.With wraps that: it
 * builds the database, loads the data, creates and shows the form, and disposes all of it after
 * the body. Helpers read PMain's private fields by reflection, click buttons and pump messages.
 * WhenModal must be armed before the click that opens a dialog.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Sto_Product_RepALL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sto_Product_RepALL.Tests
{
    /// <summary>Runs every test body on one UI thread, as WinForms wants.</summary>
    static class Ui
    {
        /// <summary>
        /// Bodies queued here run in order on the thread started below, which is the only thread
        /// that takes from it.
        /// </summary>
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static Ui()
        {
            // The thread is a background thread so its endless consuming loop does not keep the
            // test process alive.
            Thread thread = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            // Set on the UI thread and read here only after done is signalled, so the wait orders
            // the write before the read.
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                // Blocks the test thread until the body ends. Calling Run from inside a body would
                // wait forever, because the only consumer is the thread doing the waiting.
                done.Wait();
            }
            // Rethrows on the test thread with the original stack trace, so xUnit reports the
            // body's own failure.
            error?.Throw();
        }
    }

    /// <summary>The SQL Server stand-in on a new database with the test's rows, and PMain as the host sets it up.</summary>
    sealed class Session : IDisposable
    {
        /// <summary>
        /// Dates are relative to today. Rows 1, 2 and 3 days back fall inside the form's default
        /// last-week range. The P2 row in warehouse B, 20 days back with amount 10000, lies outside
        /// it, so any total that includes it shows the range was ignored.
        /// </summary>
        public static readonly string Seed = string.Format(@"
INSERT INTO [倉庫] VALUES (1, 'A', '成品倉'), (2, 'B', '原料倉'), (3, 'C', '外包倉');
INSERT INTO [類別] VALUES (1, '筆電'), (2, '配件');
INSERT INTO [產品] VALUES ('P1', '筆電14', 1), ('P2', '筆電16', 1), ('P3', '電源', 2);
INSERT INTO [產品市場料號] VALUES ('P1', 1, 'P1-US'), ('P1', 2, 'P1-EU'), ('P3', 2, 'P3-EU');
INSERT INTO [產品日報] ([日期], [xID], [warehouse_id], [內銷數量], [內銷金額], [內銷成本], [外銷數量], [外銷金額], [外銷成本],
  [內部數量], [內部金額], [內部成本], [請領], [事務_退料], [緩衝前倉], [F5公式项数合计], [F5公式项数减分合计]) VALUES
  ('{0}', 'P1', 'A', 10, 1000, 800, 2, 500, 300, 1, 100, 90, 3, -1, 5, 10, 2),
  ('{1}', 'P1', 'B', 5, 400, 300, 0, 0, 0, 0, 0, 0, -2, NULL, NULL, 10, 3),
  ('{2}', 'P2', 'A', 4, 600, 500, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL, 0, 0),
  ('{1}', 'P3', 'C', 1, 100, 50, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL, NULL, NULL),
  ('{3}', 'P2', 'B', 100, 10000, 1, 0, 0, 0, 0, 0, 0, NULL, NULL, NULL, NULL, NULL);",
            Day(1), Day(2), Day(3), Day(20));
        /// <summary>
        /// Kept apart from Seed so a test can pass Seed alone and load no market part numbers.
        /// </summary>
        public const string MarketParts = "INSERT INTO [市場料號] VALUES (1, 'US'), (2, 'EU');";

        /// <summary>
        /// Each session gets its own folder, which holds the database file and the export output
        /// and is deleted in Dispose.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "repall-" + Guid.NewGuid().ToString("N"));
        public readonly SqlServer.Server Db;
        public readonly PMain Form;

        static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");

        /// <summary>Runs body with a shown PMain on the UI thread.</summary>
        public static void With(Action<Session> body, bool costRight = true, string data = null)
        {
            // Seed plus MarketParts is the default data. The session is disposed even if body
            // throws, and the exception then reaches Ui.Run.
            Ui.Run(() => { using (Session s = new Session(costRight, data ?? Seed + MarketParts)) body(s); });
        }

        Session(bool costRight, string data)
        {
            Directory.CreateDirectory(folder);
            Db = SqlServer.Server.Start(Path.Combine(folder, "erp.db"), 0);
            Db.Execute(data);
            Form = PluginHost.Program.CreatePlugin("Data Source=127.0.0.1," + Db.Port + ";Initial Catalog=erp;User ID=sa;Password=x",
                costRight, Path.Combine(folder, "export"));
            // With this off, tests check failures through ErrMsg.
            Form.ShowErrMsgBox = false;
            Form.Show();
            // Pumps pending messages so work queued during Show finishes before the body runs.
            Application.DoEvents();
        }

        /// <summary>
        /// Reads a private instance field of PMain by name. A misspelt name makes GetField return
        /// null, and the call then throws.
        /// </summary>
        public T Get<T>(string field) =>
            (T)typeof(PMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        public GridView View(string field) => Get<GridView>(field);

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Acts on the next modal form (a dialog or message box) once it is up.</summary>
        public static void WhenModal(Action<Form> act)
        {
            // A WinForms timer ticks on this thread, even inside the modal loop that ShowDialog
            // runs. It can therefore reach the dialog while the click that opened it is still
            // blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (modal == null)
                    return;
                // The timer is disposed at the first modal form seen, so act runs only once; until
                // then it polls every 50 ms.
                timer.Dispose();
                act(modal);
            };
            timer.Start();
        }

        /// <summary>Ticks the warehouses with these ids in FChooseWarehouses and presses OK.</summary>
        public void ChooseWarehouses(params string[] ids)
        {
            WhenModal(dialog =>
            {
                DataTable table = ((FChooseWarehouses)dialog).ds.Tables[((FChooseWarehouses)dialog).tMainTable];
                foreach (DataRow row in table.Rows)
                    row["勾選"] = ids.Contains(row["warehouse_id"].ToString());
                // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
                dialog.DialogResult = DialogResult.OK;
            });
            Click("chooseButton");
        }

        public void Dispose()
        {
            // The form closes first, while the server it may still use is running. The folder goes
            // last because it holds the database file.
            Form.Close();
            Form.Dispose();
            Db.Stop();
            Directory.Delete(folder, true);
        }
    }
}
