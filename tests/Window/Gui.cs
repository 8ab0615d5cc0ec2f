using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataSpot.Controls;
using DataSpot.Data;
using DataSpot.Util;
using Xunit;

// Windows Forms under Mono wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataSpot.Tests.Window
{
    /// <summary>
    /// Drives the program's own controls on the virtual display.
    /// </summary>
    public static class Gui
    {
        /// <summary>
        /// Saves the connection as the program does, shows a browser and opens the connection.
        /// </summary>
        public static BrowserControl Browser(DatabaseConnectionSettings settings)
        {
            ConnectionManager.AddConnection(settings);
            var form = new Form { Size = new Size(900, 600) };
            var browser = new BrowserControl { Dock = DockStyle.Fill };
            form.Controls.Add(browser);
            form.Show();
            browser.OpenConnection(settings.Name);
            return browser;
        }

        public static DatabaseConnectionSettings TestVendor(string name = "sample")
        {
            return new DatabaseConnectionSettings { Name = name, Vendor = DatabaseVendor.Test };
        }

        /// <summary>
        /// Calls a member that the program reaches through an event, such as a menu's handler.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the action, answering every modal dialog or message box it opens (by default with
        /// Cancel); returns their captions.
        /// </summary>
        public static List<string> Dialogs(Action action, Action<Form> answer = null)
        {
            var captions = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                {
                    captions.Add(f.Text);
                    if (answer != null)
                        answer(f);
                    else
                        f.DialogResult = DialogResult.Cancel;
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
            return captions;
        }
    }
}
