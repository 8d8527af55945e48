/*
 * Draws a button from one horizontal image strip of four equal frames, in the order normal,
 * hot-tracked, pressed and disabled. Assigning ButtonImage cuts the strip into frames through
 * SetImage and GetImage, and fixes the button to the size of one frame. A PictureBox filling the
 * button shows the current frame. Its mouse handlers swap frames and raise the same events on the
 * button, and a left-button release raises Click. With IsStatusButton set, IsSelected makes the
 * pressed frame stand in for the normal one, so the button keeps a pressed look.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elmebex.Wacs.Common.Controls.Accessory {
   public class ImageButton : Button {
      /// <summary>
      /// Listed in the order of the frames in the strip; GetImage maps each value to its column,
      /// from 0 for Normal to 3 for Disabled.
      /// </summary>
      private enum ButtonStatus { Normal, HotTracked, Pressed, Disabled };
		
		/// <summary>
		/// Docked to fill the button, so this child receives the mouse input and draws the current
		/// frame as its background image.
		/// </summary>
		private PictureBox picture;
		/// <summary>
		/// Size of one frame, set by SetImage: a quarter of the strip's width and its full height.
		/// </summary>
		private int imageWidth;
		private int imageHeight;
		private Image buttonImage;
		/// <summary>
		/// While a status button is selected, normalImage refers to the same object as
		/// pressedImage.
		/// </summary>
		private Image normalImage;
		private Image hotTrackedImage;
		private Image pressedImage;
		private Image disabledImage;
		private bool isStatusButton;
		private bool isSelected;
		/// <summary>
		/// Set by the picture's MouseEnter and MouseLeave, so IsSelected can pick the hot-tracked
		/// frame while the pointer is over the button.
		/// </summary>
		private bool isMouseOver;

		public ImageButton() {
			this.Text = string.Empty;
			this.BackColor = Color.Transparent;
			// Flat style, transparent hover and press colours and no border keep the Button's own
			// look from showing around the frames.
			this.FlatStyle = FlatStyle.Flat;
			this.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.FlatAppearance.BorderSize = 0;

			this.picture = new PictureBox();
			this.picture.Dock = DockStyle.Fill;
			this.picture.BackgroundImageLayout = ImageLayout.Center;
			this.picture.BorderStyle = BorderStyle.None;
			this.picture.BackColor = Color.Transparent;
			this.picture.MouseEnter += new EventHandler(picture_MouseEnter);
			this.picture.MouseLeave += new EventHandler(picture_MouseLeave);
			this.picture.MouseDown += new MouseEventHandler(picture_MouseDown);
			this.picture.MouseUp += new MouseEventHandler(picture_MouseUp);
			this.picture.BackgroundImageChanged += new EventHandler(picture_BackgroundImageChanged);

			this.EnabledChanged += new EventHandler(ImageButton_EnabledChanged);
			this.BackColorChanged += new EventHandler(ImageButton_BackColorChanged);
			this.BackgroundImageLayoutChanged += new EventHandler(ImageButton_BackgroundImageLayoutChanged);

			this.Controls.Add(this.picture);
		}

      [Category("Design")]
      public Image ButtonImage
      {
         get
         {
            return this.buttonImage;
         }
         set
         {
            this.buttonImage = value;
            // A null value is stored but SetImage is not called, so the frames cut earlier stay in
            // place.
            if (value != null)
            {
               this.SetImage(this.buttonImage);
            }
         }
      }

      [Category("Design")]
      public Image NormalImage {
         get { return this.normalImage; }
      }

      [Category("Design")]
      public Image HotTrackedImage
      {
         get { return this.hotTrackedImage; }
      }

      [Category("Design")]
      public Image PressedImage
      {
         get { return this.pressedImage; }
      }

      [Category("Design")]
      public Image DisabledImage
      {
         get { return this.disabledImage; }
      }

      /// <summary>
      /// Exposes the inner PictureBox, the control that actually receives mouse input; it is hidden
      /// from the property grid.
      /// </summary>
      [Browsable(false)]
		public Control Self
      {
			get { return this.picture; }
		}

      public bool IsStatusButton
      {
         get { return this.isStatusButton; }
         // Only stored; it takes effect on the next IsSelected assignment.
         set { this.isStatusButton = value; }
      }

      public bool IsSelected
      {
         get { return this.isSelected; }
         set
         {
            this.isSelected = value;
            // Only in toggle mode, and once a strip is set, does the selection change the frames;
            // otherwise just the flag is stored. While selected, the pressed frame takes the place
            // of the normal frame, so MouseLeave and EnabledChanged keep the pressed look.
            if (this.isStatusButton && this.buttonImage != null)
            {
               // A normal frame of its own is replaced below, so it is let go here.
               if (this.normalImage != this.pressedImage)
               {
                  this.normalImage.Dispose();
               }

               if (value)
               {
                  this.normalImage = this.pressedImage;
               }
               else
               {
                  // Cut again from the stored strip, because the earlier normal frame was disposed
                  // above or is the shared pressed frame.
                  this.normalImage = this.GetImage(this.buttonImage, ButtonStatus.Normal);
               }

               if (this.isMouseOver)
               {
                  this.picture.BackgroundImage = this.hotTrackedImage;
               }
               else
               {
                  this.picture.BackgroundImage = this.normalImage;
               }
            }
         }
      }

      protected override void Dispose(bool disposing)
      {
         this.EnabledChanged -= new EventHandler(ImageButton_EnabledChanged);
         this.BackColorChanged -= new EventHandler(ImageButton_BackColorChanged);
         this.BackgroundImageLayoutChanged -= new EventHandler(ImageButton_BackgroundImageLayoutChanged);

         if (this.picture != null)
         {
            this.picture.MouseEnter -= new EventHandler(picture_MouseEnter);
            this.picture.MouseLeave -= new EventHandler(picture_MouseLeave);
            this.picture.MouseDown -= new MouseEventHandler(picture_MouseDown);
            this.picture.MouseUp -= new MouseEventHandler(picture_MouseUp);
            this.picture.BackgroundImageChanged -= new EventHandler(picture_BackgroundImageChanged);

            // Only the picture's Image is disposed here; its BackgroundImage is one of the frame
            // fields handled below.
            if (this.picture.Image != null)
            {
               this.picture.Image.Dispose();
               this.picture.Image = null;
            }

            this.picture.Dispose();
            this.picture = null;
         }

         // Frames are disposed here only when a strip was assigned through ButtonImage.
         if (this.buttonImage != null)
         {
            this.buttonImage.Dispose();
            this.buttonImage = null;

            this.normalImage.Dispose();
            this.normalImage = null;

            this.hotTrackedImage.Dispose();
            this.hotTrackedImage = null;

            this.pressedImage.Dispose();
            this.pressedImage = null;

            this.disabledImage.Dispose();
            this.disabledImage = null;
         }
         Controls.Clear();
         base.Dispose(disposing);
      }

		/// <summary>
		/// Can be called directly, but it does not store the strip in buttonImage, which IsSelected
		/// and the mouse handlers check before changing frames.
		/// </summary>
		public void SetImage(Image image) {
			// The frames of an earlier strip are replaced below, so they are let go here.
			this.normalImage?.Dispose();
			this.hotTrackedImage?.Dispose();
			this.pressedImage?.Dispose();
			this.disabledImage?.Dispose();
			if (image != null) {
				// Integer division: a 200x50 strip gives 50x50 frames at x = 0, 50, 100 and 150;
				// any leftover columns on the right are never shown.
				this.imageWidth = image.Width / 4;
				this.imageHeight = image.Height;
				this.picture.BorderStyle = BorderStyle.None;
				// Equal minimum, maximum and current sizes pin the button to exactly one frame, so
				// layout cannot stretch it.
				this.MinimumSize = new Size(this.imageWidth, this.imageHeight);
				this.MaximumSize = new Size(this.imageWidth, this.imageHeight);
				this.Size = new Size(this.imageWidth, this.imageHeight);

				this.normalImage = GetImage(image, ButtonStatus.Normal);
				this.hotTrackedImage = GetImage(image, ButtonStatus.HotTracked);
				this.pressedImage = GetImage(image, ButtonStatus.Pressed);
				this.disabledImage = GetImage(image, ButtonStatus.Disabled);
				this.picture.BackgroundImage = this.normalImage;
				this.picture.Invalidate();
			}
			else {
				// A null strip clears the display and the frame fields after the old frames were
				// disposed above.
				this.picture.BackgroundImage = null;
				this.normalImage = null;
				this.hotTrackedImage = null;
				this.pressedImage = null;
				this.disabledImage = null;
				this.picture.Invalidate();
			}
		}

		/// <summary>
		/// Copies the strip into a temporary Bitmap and clones the column for the state, at x =
		/// imageWidth times the state's column. The clone is returned, and the temporary bitmap is
		/// disposed by the using block.
		/// </summary>
		private Image GetImage(Image image, ButtonStatus status) {
			// Remains null for any value outside the four listed states.
			Image result = null;
			switch (status) {
				case ButtonStatus.Normal:
					using (Bitmap bitmap = new Bitmap(image)) {
						result = bitmap.Clone(new Rectangle(0, 0, this.imageWidth, this.imageHeight), bitmap.PixelFormat);
					}
					break;
				case ButtonStatus.HotTracked:
					using (Bitmap bitmap = new Bitmap(image)) {
						result = bitmap.Clone(new Rectangle(this.imageWidth, 0, this.imageWidth, this.imageHeight), bitmap.PixelFormat);
					}
					break;
				case ButtonStatus.Pressed:
					using (Bitmap bitmap = new Bitmap(image)) {
						result = bitmap.Clone(new Rectangle(this.imageWidth * 2, 0, this.imageWidth, this.imageHeight), bitmap.PixelFormat);
					}
					break;
				case ButtonStatus.Disabled:
					using (Bitmap bitmap = new Bitmap(image)) {
						result = bitmap.Clone(new Rectangle(this.imageWidth * 3, 0, this.imageWidth, this.imageHeight), bitmap.PixelFormat);
					}
					break;
			}
			return result;
		}

		private void ImageButton_BackColorChanged(object sender, EventArgs e) {
			// Keeps the picture's backdrop the same colour as the button's behind transparent
			// pixels of a frame.
			this.picture.BackColor = this.BackColor;
		}

		private void picture_BackgroundImageChanged(object sender, EventArgs e) {
			this.picture.Invalidate();
		}

		private void ImageButton_BackgroundImageLayoutChanged(object sender, EventArgs e) {
			// Replaces the Center layout set in the constructor with the button's own setting.
			this.picture.BackgroundImageLayout = this.BackgroundImageLayout;
		}

		private void picture_MouseUp(object sender, MouseEventArgs e) {
			// Does nothing when no strip is set or the button is disabled.
			if (this.buttonImage != null && this.Enabled) {
				// The pointer is still over the button after release, so the hot-tracked frame
				// returns rather than the normal one.
				this.picture.BackgroundImage = this.hotTrackedImage;
                // Mouse events land on the picture rather than the button, so they are raised
                // again on the button for its subscribers.
                this.OnMouseUp(e);
                // Only a left-button release raises Click through PerformClick; other buttons just
                // restore the frame.
                if (System.Windows.Forms.MouseButtons.Left == e.Button)
                {
                    this.PerformClick();
                }

            }
        }

		private void ImageButton_EnabledChanged(object sender, EventArgs e) {
			// Mirrors the button's state on the inner picture.
			this.picture.Enabled = this.Enabled;
			if (this.buttonImage != null) {
				if (!this.Enabled) {
					this.picture.BackgroundImage = this.disabledImage;
				}
				else {
					this.picture.BackgroundImage = this.normalImage;
				}
			}
		}

		private void picture_MouseDown(object sender, MouseEventArgs e) {
			if (this.buttonImage != null && this.Enabled) {
				// Only the frame changes on press; Click waits for the release in picture_MouseUp.
				this.picture.BackgroundImage = this.pressedImage;
				this.OnMouseDown(e);
			}
		}

		private void picture_MouseLeave(object sender, EventArgs e) {
			if (this.buttonImage != null && this.Enabled) {
				this.picture.BackgroundImage = this.normalImage;
				this.OnMouseLeave(e);
			}
			// Cleared even when disabled or without a strip, so IsSelected still knows the pointer
			// has left.
			this.isMouseOver = false;
		}

		private void picture_MouseEnter(object sender, EventArgs e) {
			if (this.buttonImage != null && this.Enabled) {
				this.picture.BackgroundImage = this.hotTrackedImage;
				this.OnMouseEnter(e);
			}
			// Set in every case, so a later IsSelected assignment shows the hot-tracked frame
			// while the pointer stays over the button.
			this.isMouseOver = true;
		}
	}
}
