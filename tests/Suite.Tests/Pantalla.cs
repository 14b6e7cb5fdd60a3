using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Suite.Tests
{
    /// <summary>What a user sees and does on a screen: its controls, and answers to the windows it opens.</summary>
    static class Pantalla
    {
        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static void Pump(Func<bool> until)
        {
            Assert.True(WindowsPc.WaitFor(() => { Application.DoEvents(); return until(); }, 30000));
        }

        public static string[] Column(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[column].Value)).ToArray();
        }

        /// <summary>A user's click on the control, through the X server (it also makes its window active).</summary>
        public static void Click(Control control)
        {
            var point = control.PointToScreen(new System.Drawing.Point(control.Width / 2, control.Height / 2));
            System.Diagnostics.Process.Start("xdotool", "mousemove " + point.X + " " + point.Y + " click 1").WaitForExit();
        }

        /// <summary>Clicks the button with that text on the window.</summary>
        public static Action<Form> Press(string text)
        {
            return form => form.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>()))
                .OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Does the action and answers the modal windows it opens, in order, with the steps.
        /// Returns each window's text (a message box's message); a window beyond the steps is
        /// cancelled and named, so that the test fails instead of waiting.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] steps)
        {
            var seen = new List<string>();
            Form last = null;
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().ToList().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == last)
                    return;
                last = modal;
                if (modal == null)
                    return;
                FieldInfo message = modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                seen.Add(message != null ? (string)message.GetValue(modal) : modal.Text);
                if (seen.Count <= steps.Length)
                    steps[seen.Count - 1](modal);
                else
                    modal.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            Assert.True(seen.Count == steps.Length, "windows: " + string.Join(" | ", seen));
            return seen;
        }
    }
}
