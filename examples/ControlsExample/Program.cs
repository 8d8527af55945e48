/*
 * Builds the button's image in memory, places the button and a panel-held label on one form,
 * prints the button's size and the label's text to the console, then runs the form until it is
 * closed by the user or by the optional timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elmebex.Wacs.Common.Controls.Accessory;
using Elmebex.Wacs.Common.Controls.MessageBox;
using Elmebex.Wacs.Common.Util.Localization;

// A window with an ImageButton cut from a four-frame strip, and a RoundPanel holding a label with
// the English "already in use" text. An optional argument closes the window after that many seconds.
static class Program
{
    /// <summary>
    /// Windows Forms requires a single-threaded apartment on the thread that runs the message loop.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        var strip = new Bitmap(160, 40);
        using (var g = Graphics.FromImage(strip))
        {
            var colours = new[] { Color.SteelBlue, Color.LightSkyBlue, Color.Navy, Color.Gray };
            for (int i = 0; i < 4; i++)
            {
                // Frame i fills x from i*40 to i*40+39, so the four 40-pixel squares cover the
                // 160-pixel width exactly.
                using (var brush = new SolidBrush(colours[i])) g.FillRectangle(brush, i * 40, 0, 40, 40);
            }
        }

        var form = new Form { Text = "Controls example", Width = 420, Height = 220 };
        var button = new ImageButton { ButtonImage = strip, Location = new Point(20, 20) };
        button.Click += (s, e) => Console.WriteLine("ImageButton clicked");
        var panel = new RoundPanel { Location = new Point(20, 80), Size = new Size(360, 80), CornerRadius = 20, BackColorCustom = Color.LightYellow };
        var label = new Label { Text = LanguageDictionary.AlreadyInUse[LanguageType.English], AutoSize = true, Location = new Point(20, 30), BackColor = Color.LightYellow };
        panel.Controls.Add(label);
        form.Controls.Add(button);
        form.Controls.Add(panel);
        Console.WriteLine("Button size {0}, label \"{1}\"", button.Size, label.Text);

        if (args.Length > 0)
        {
            // The argument is in seconds and Interval in milliseconds, so "3" gives 3000; a
            // non-numeric argument makes int.Parse throw before the window appears.
            var timer = new Timer { Interval = int.Parse(args[0]) * 1000 };
            timer.Tick += (s, e) => form.Close();
            timer.Start();
        }
        // Blocks until the form closes; the timer's Tick only fires once this loop is running.
        Application.Run(form);
    }
}
