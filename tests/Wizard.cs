/*
 * Drives the program as a user would: parses a command line, opens the wizard form, types into its
 * boxes, clicks its buttons, and answers the modal dialogs that a click opens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelroVik.LicenseActivator;
using SelroVik.LicenseActivator.Models;
using Xunit;
using Views = SelroVik.LicenseActivator.Views;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LicenseActivator.Tests
{
    public static class Wizard
    {
        public const string Key = "ABCDE12345FGHIJ67890KLMNO";

        public static string NewDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void ParseArgs(params string[] args)
        {
            AppConfig.InputFile = AppConfig.OutputFile = AppConfig.Title = "";
            AppConfig.Trial = false;
            AppConfig.ParseArgs(args);
        }

        public static LicenseActivatorForm Start(params string[] args)
        {
            ParseArgs(args);
            // The program holds one wizard a process: drop the handlers of earlier tests' forms.
            Logger.OnLogChanged = null;
            foreach (string handlers in new[] { "GetActivationKey", "OnLicenseReady", "OnProgressChanged" })
            {
                typeof(LacEnduser).GetField(handlers, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            var form = new LicenseActivatorForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Page<T>(this Form form) where T : UserControl
        {
            return form.Controls.OfType<T>().Single();
        }

        public static Button Button(this Form form, ButtonType type)
        {
            return (Button)form.Controls["buttons[ButtonType." + type + "]"];
        }

        public static void Press(this Form form, ButtonType type)
        {
            form.Button(type).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Types a whole key on the first page and goes on to the activation page.</summary>
        public static Views.OnlineActivation ToActivationPage(this Form form)
        {
            Type(form.Page<Views.SelectActivationMethod>().textBox_ActivateOverInternet, Key);
            form.Press(ButtonType.Next);
            form.Press(ButtonType.Next);
            return form.Page<Views.OnlineActivation>();
        }

        /// <summary>Types each character as a key press, which the box's handlers see.</summary>
        public static void Type(TextBox box, string text)
        {
            foreach (char c in text)
            {
                Invoke(box, "OnKeyPress", new KeyPressEventArgs(c));
                Invoke(box, "OnKeyUp", new KeyEventArgs(Keys.None));
            }
        }

        static void Invoke(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Runs action while each modal dialog it opens is answered: a message box is closed and its
        /// text recorded, a file dialog gets the next path of files and is confirmed.
        /// </summary>
        public static List<string> AnswerDialogs(Action action, params string[] files)
        {
            var seen = new List<string>();
            var answered = new HashSet<Form>();
            var queue = new Queue<string>(files);
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                {
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        seen.Add((string)text.GetValue(dialog));
                        dialog.Close();
                        continue;
                    }
                    seen.Add(dialog.Text);
                    dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = queue.Dequeue();
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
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
            return seen;
        }

        /// <summary>Pumps the form's events until done holds, for at most 30 seconds.</summary>
        public static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done());
        }
    }
}
