using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// The program keeps its state in statics (the main form, the identified sensor, the one driver object), so the
// tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AcuVis2.Tests
{
    /// <summary>
    /// What the form tests share: the stand-in driver's profile, the main window as the program opens it, and a
    /// hand for the dialogs and loops the program runs.
    /// </summary>
    static class Harness
    {
        static Harness()
        {
            // Under the test host, Application.StartupPath is the host's folder, where LoadDLL's search cannot
            // find the driver: FTDIruntime gets the stand-in beside the tests, as LoadDLL loads it beside the exe.
            Assembly driver = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FTD2XX_NET.dll"));
            Type ftdi = driver.GetType("FTD2XX_NET.FTDI");
            foreach (var field in new[] { Tuple.Create("DLL", (object)driver), Tuple.Create("typeFTDI", (object)ftdi), Tuple.Create("objFTDI", Activator.CreateInstance(ftdi)) })
                typeof(FTDIruntime).GetField(field.Item1, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, field.Item2);
        }

        /// <summary>
        /// Points the stand-in driver at a new profile file holding these lines (fresh sensors) and returns its
        /// path; rewriting or deleting the file plugs or pulls cables.
        /// </summary>
        public static string Profile(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "acuvis2-profile-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("FTD2XX_PROFILE", path);
            return path;
        }

        /// <summary>The main window, shown and loaded as Program.Main shows it, on a new profile.</summary>
        public static AcuVis2_main OpenMain(params string[] profile)
        {
            Profile(profile);
            var main = new AcuVis2_main();
            // SensorIdentification copies the strings once, when first used: after a test that made one before any window, null.
            SensorIdentification.Local_Resource = AcuVis2_main.Local_Resource;
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// Presses Connect. When the program goes on to poll the wind readings, `whilePolling` runs once `ready`
        /// holds, and then the user leaves for the Settings tab, which ends the polling.
        /// </summary>
        public static void Connect(AcuVis2_main main, Action whilePolling = null, Func<bool> ready = null)
        {
            During(() => main.BtnConnect_Click(main, EventArgs.Empty), () => Field<bool>(main, "wind_polling_loop_active") && (ready == null || ready()), () =>
            {
                whilePolling?.Invoke();
                if (Field<bool>(main, "wind_polling_loop_active"))
                    main.tabControl1.SelectedTab = main.tabFeatures;
            });
        }

        /// <summary>
        /// Runs `start`; from inside the loops it enters (polling, dialogs), `step` runs once when `ready` holds.
        /// </summary>
        public static void During(Action start, Func<bool> ready, Action step)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (!ready())
                    return;
                timer.Stop();
                step();
            };
            timer.Start();
            try
            {
                start();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Runs `action` and answers each message box it shows with the next of `answers` (the last one repeats);
        /// returns the texts of the message boxes.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action, params DialogResult[] answers)
        {
            return AnswerMessageBoxes(action, null, answers);
        }

        /// <summary>As above, and `seen` runs on each message box's text before it is answered.</summary>
        public static List<string> AnswerMessageBoxes(Action action, Action<string> seen, params DialogResult[] answers)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    seen?.Invoke(texts.Last());
                    box.DialogResult = answers[Math.Min(texts.Count, answers.Length) - 1];
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// Runs `action` and answers the save dialog it opens (under Mono a form of its own) with this file name, or
        /// with Cancel when `path` is null.
        /// </summary>
        public static void SaveAs(Action action, string path)
        {
            Func<Form> dialog = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
            During(action, () => dialog() != null, () =>
            {
                dialog().Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path ?? "";
                (path != null ? dialog().AcceptButton : dialog().CancelButton).PerformClick();
            });
        }

        /// <summary>A string of the program's resources.</summary>
        public static string Text(string name)
        {
            return AcuVis2_main.Local_Resource.GetString(name);
        }

        /// <summary>A mouse, key or scroll event on a control, as the window system hands it over.</summary>
        public static void Raise(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>Pumps the program's messages until `done` holds; `() => false` lets the window run for that time.</summary>
        public static bool WaitFor(Func<bool> done, int ms = 20000)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(10))
                Application.DoEvents();
            return done();
        }

        /// <summary>A private field of the form, as the program's own code reads it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static).GetValue(owner);
        }

        /// <summary>Closes the window for good, without the program's closing sequence (tested on its own).</summary>
        public static void Dispose(AcuVis2_main main)
        {
            // The unconnected display's one-shot timer (500 ms) ticks on this window, not in a later test.
            WaitFor(() => false, 600);
            main.dials_full_screen?.Dispose();
            main.Dispose();
            Application.DoEvents();
        }
    }
}
