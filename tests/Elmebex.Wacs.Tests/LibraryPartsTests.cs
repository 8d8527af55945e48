/*
 * Tests for shared library parts. The message tests show that placeholder keys are swapped for
 * their pieces only in Message, while RawMessage keeps the trimmed template, and that pieces can
 * be flagged for localization and removed again. The ImageButton tests paint a 200×40 strip of
 * four 50-pixel colour blocks and check that the button cuts it into normal, hot-tracked, pressed
 * and disabled frames and shows the frame that matches its state. The RoundPanel tests check how
 * the corner radius is limited and that a filled top-left corner paints square.
 */
using System;
using System.Drawing;
using System.IO;
using Elmebex.Wacs.Common.Controls.Accessory;
using Elmebex.Wacs.Common.Controls.MessageBox;
using Elmebex.Wacs.Common.Util.Data;
using Elmebex.Wacs.Common.Util.Localization;
using Xunit;

namespace Elmebex.Wacs.Tests
{
    public class WacsMessageTests
    {
        [Fact]
        public void PiecesReplaceTheirKeysAndRawMessageIsTrimmed()
        {
            // The trailing spaces and line break are trimmed from RawMessage, and the placeholders
            // stay in it; only Message gets the pieces substituted.
            var message = new WacsMessage(WacsMessage.MessageType.Warning, "Door {door} of {site} is open  \r\n");
            message.AddMessagePiece("{door}", "D1");
            message.AddMessagePiece("{site}", "HQ");

            Assert.Equal("Door {door} of {site} is open", message.RawMessage);
            Assert.Equal("Door D1 of HQ is open", message.Message);
            // A null key is refused and false comes back.
            Assert.False(message.AddMessagePiece(null, "x"));
        }

        [Fact]
        public void LocalizableStarMessageExpandsItsPieces()
        {
            var message = new LocalizableStarMessage(null, "MSG_1", WacsMessage.MessageType.Information, "Card {card} at {door}", "R1");
            message.AddMessagePiece("{card}", "1234", false);
            // true flags the piece for localization; GetRawMessagePiece still returns the
            // unlocalized value DOOR_CODE.
            message.AddMessagePiece("{door}", "DOOR_CODE", true);

            Assert.Equal("DOOR_CODE", message.GetRawMessagePiece("{door}"));
            Assert.True(message.GetPieceNeedsLocalize("{door}"));
            // Removing the piece also clears its flag, and the placeholder shows again in Message.
            Assert.True(message.RemoveMessagePiece("{door}"));
            Assert.False(message.GetPieceNeedsLocalize("{door}"));
            Assert.Equal("Card 1234 at {door}", message.Message);
        }
    }

    public class LanguageDictionaryTests
    {
        [Fact]
        public void GivesTheTextOfALanguage()
        {
            Assert.Equal("Program is already in use.", LanguageDictionary.AlreadyInUse[LanguageType.English]);
            // The dictionary holds 15 entries.
            Assert.Equal(15, LanguageDictionary.AlreadyInUse.Count);
        }
    }

    public class ImageButtonTests
    {
        private static Bitmap Strip()
        {
            // Four blocks side by side, each 50×40; each frame is sampled at its centre, (25, 20).
            var strip = new Bitmap(200, 40);
            var colours = new[] { Color.Red, Color.Green, Color.Blue, Color.Gray };
            using (var g = Graphics.FromImage(strip))
            {
                for (int i = 0; i < 4; i++)
                {
                    using (var brush = new SolidBrush(colours[i])) g.FillRectangle(brush, i * 50, 0, 50, 40);
                }
            }
            return strip;
        }

        [Fact]
        public void StripGivesFourFramesAndTheButtonTakesTheirSize()
        {
            using (var button = new ImageButton { ButtonImage = Strip() })
            {
                // The button takes the size of one frame: 200 / 4 = 50 wide, the full 40 high.
                Assert.Equal(new Size(50, 40), button.Size);
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)button.NormalImage).GetPixel(25, 20).ToArgb());
                Assert.Equal(Color.Green.ToArgb(), ((Bitmap)button.HotTrackedImage).GetPixel(25, 20).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)button.PressedImage).GetPixel(25, 20).ToArgb());
                Assert.Equal(Color.Gray.ToArgb(), ((Bitmap)button.DisabledImage).GetPixel(25, 20).ToArgb());
            }
        }

        [Fact]
        public void DisabledAndSelectedShowTheirFrames()
        {
            using (var button = new ImageButton { ButtonImage = Strip() })
            {
                // Self is the PictureBox whose BackgroundImage shows the current frame.
                var picture = (System.Windows.Forms.PictureBox)button.Self;
                button.Enabled = false;
                Assert.Same(button.DisabledImage, picture.BackgroundImage);
                button.Enabled = true;
                Assert.Same(button.NormalImage, picture.BackgroundImage);

                // As a status button, being selected shows the pressed frame; clearing the
                // selection brings back the red normal frame.
                button.IsStatusButton = true;
                button.IsSelected = true;
                Assert.Same(button.PressedImage, picture.BackgroundImage);
                button.IsSelected = false;
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)picture.BackgroundImage).GetPixel(25, 20).ToArgb());
            }

            // A status button with no strip yet takes the selection without frames.
            using (var button = new ImageButton { IsStatusButton = true })
            {
                // With no strip set there are no frames, so the background stays null.
                button.IsSelected = false;
                Assert.Null(button.Self.BackgroundImage);
            }
        }
    }

    public class RoundPanelTests
    {
        [Fact]
        public void CornerRadiusIsClampedToHalfTheSmallerSideAndToZero()
        {
            using (var panel = new RoundPanel { Width = 60, Height = 40 })
            {
                // Limited to half the smaller side: min(60, 40) / 2 = 20, so 30 becomes 20, -5
                // becomes 0 and 7 is kept.
                panel.CornerRadius = 30;
                Assert.Equal(20, panel.CornerRadius);
                panel.CornerRadius = -5;
                Assert.Equal(0, panel.CornerRadius);
                panel.CornerRadius = 7;
                Assert.Equal(7, panel.CornerRadius);
            }
        }

        [Fact]
        public void AFilledTopLeftCornerKeepsTheTopEdgeFilled()
        {
            using (var panel = new RoundPanel { Width = 100, Height = 60, BackColor = Color.Blue, BackColorCustom = Color.Red, IsFillLeftTop = true })
            using (var bitmap = new Bitmap(100, 60))
            {
                // With IsFillLeftTop, the pixel at (3, 3), where a rounded corner would cut away,
                // is painted in BackColorCustom red, the same as the middle of the top edge.
                panel.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 60));
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(3, 3).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(50, 3).ToArgb());
            }
        }
    }
}
