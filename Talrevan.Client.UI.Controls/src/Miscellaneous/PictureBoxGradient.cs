/*
 * Shows a picture with a thin bar under it in which a gradient band slides left to right and wraps
 * around. EndInit sizes the control to the picture plus the bar and works out the band width. It
 * also hooks the timer tick and creates a Graphics clipped to the bar. While the timer is stopped,
 * Paint events redraw the bar. Start swaps that for timer ticks, each moving the band by Step and
 * repainting, and Stop swaps back. All drawing goes through the Graphics made in EndInit, so
 * EndInit must run before Start, Reset or any paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Talrevan.Client.UI.Controls.Miscellaneous
{
	/// <summary>
	/// Picture box with an animated gradient bar below the image.
	/// </summary>
	[DefaultProperty("GradientHeight")]
	[ToolboxBitmap(typeof(System.Windows.Forms.ProgressBar))]
	public class PictureBoxGradient : UserControl, ISupportInitialize
	{
		private System.Windows.Forms.PictureBox pictureBox1;

		private System.Timers.Timer timer_ = new System.Timers.Timer();
		private RectangleF mainRect_;
		private float pos_;
		private float stepSize_;
		private Color color1_;
		private Color color2_;
		/// <summary>
		/// Pixel width of each half of the band, computed in EnumGradient from
		/// GradientSizeInProcent.
		/// </summary>
		private float gradientSize_;
		private float gradientSizeProcent_;
		/// <summary>
		/// Created once in EndInit with the clip fixed to the bar at that moment; later changes to
		/// GradientHeight or the size do not move the clip.
		/// </summary>
		private Graphics graphics_;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The gradient colours default to white for the background and orange for the moving band;
		/// step, speed, band width and bar height start at their declared default values.
		/// </summary>
		public PictureBoxGradient()
		{
			this.InitializeComponent();
			color1_ = Color.White;
			color2_ = Color.Orange;
			stepSize_ = 5;
			timer_.Interval = 20;
			gradientSizeProcent_ = 30;
			mainRect_.Height = 5;
			// Ticks are raised on the control's thread, which also paints.
			timer_.SynchronizingObject = this;

			this.SetStyle(ControlStyles.DoubleBuffer, true);
		}

		#region ISupportInitialize Members

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			// Runs first so mainRect_ has its final size and location before it becomes the clip.
			this.EnumGradient();

			timer_.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTick);

			graphics_ = this.CreateGraphics();
			graphics_.SetClip(mainRect_);
		
			this.AttachParentPaint(true);
		}

		#endregion

		public void Start()
		{
			// While running only timer ticks draw, so the Paint handler is removed here; each
			// Start removes one subscription and each Stop adds one.
			this.AttachParentPaint(false);
			timer_.Start();
		}

		public void Stop()
		{		
			timer_.Stop();
			this.AttachParentPaint(true);
		}

		[Browsable(true)]
		[Category("Gradient")]
		public Color Color1 
		{
			get { return color1_; }
			set { color1_ = value; }
		}

		[Browsable(true)]
		[Category("Gradient")]
		public Color Color2
		{
			get { return color2_; }
			set { color2_ = value; }
		}

		[Browsable(true)]
		[Category("Gradient")]
		[DefaultValue(5)]
		public float Step
		{
			get { return stepSize_; }
			set { stepSize_ = value; }
		}

		[Browsable(false)]
		[Category("Gradient")]
		public float Position
		{
			get { return pos_; }
			set { pos_ = value; }
		}

		[Browsable(true)]
		[Category("Gradient")]
		[DefaultValue(20)]
		public double Speed
		{
			get { return timer_.Interval; }
			set 
			{ 
				if (timer_.Enabled)
				{
					timer_.Stop();
					timer_.Interval = value;
					timer_.Start();
				}
				else
					timer_.Interval = value;
			}
		}

		public void Reset()
		{
			// Puts the band's centre in the middle of the bar.
			pos_ = mainRect_.Width / 2;
			this.PaintGradient();
		}

		[Browsable(true)]
		[Category("Gradient")]
		[DefaultValue(30)]
		public float GradientSizeInProcent
		{
			get { return gradientSizeProcent_; }
			set { gradientSizeProcent_ = value;}
		}

		[Browsable(true)]
		[Category("Gradient")]
		[DefaultValue(5)]
		public float GradientHeight
		{
			get { return mainRect_.Height; }
			set 
			{
				mainRect_.Height = value;
				// Keeps the bar at the bottom of the current height; the control's own Height is
				// only enlarged in EnumGradient.
				mainRect_.Location = new PointF(0, this.Height - GradientHeight);
			}
		}

		[Browsable(true)]
		[Category("PictureBox")]
		public System.Drawing.Image Image
		{
			get { return this.pictureBox1.Image; }
			set { this.pictureBox1.Image = value;}
		}

		private void AttachParentPaint(bool attach)
		{
			if (attach) 
				this.Paint += new PaintEventHandler(this.Parent_Paint);
			else
				this.Paint -= new PaintEventHandler(this.Parent_Paint);
		}

		private void Parent_Paint(object sender, PaintEventArgs e)
		{
			this.PaintGradient();
		}

		/// <summary>
		/// The band is centred at pos_: r1 fades from color1_ to color2_ over gradientSize_ left of
		/// pos_, r2 fades back on the right, and r4 and r5 fill the background on either side. With
		/// width 300, gradientSize_ 90 and pos_ 150, r4 spans 0–60, r1 60–150, r2 150–240 and r5
		/// 240–300.
		/// </summary>
		protected virtual void PaintGradient()
		{
			bool fillright = false;
			bool fillleft = false;

			RectangleF r1 = mainRect_;
			RectangleF r2 = mainRect_;

			RectangleF r4 = mainRect_;
			RectangleF r5 = mainRect_;

			RectangleF r7 = mainRect_;
			RectangleF leftRect = mainRect_;

			r1.Width = this.gradientSize_;
			r1.X = this.pos_ - r1.Width;

			r2.X = mainRect_.X + this.pos_;
			r2.Width = this.gradientSize_;

			r4.Width = this.pos_ - this.gradientSize_ ;

			r5.X = this.pos_ + this.gradientSize_ ;
			r5.Width = mainRect_.Width - (this.pos_ + this.gradientSize_ );
			
			// Next step - extra rect at the beginning 
			if (this.pos_ + this.gradientSize_ > mainRect_.Width)
			{
				// The right half runs past the end, so r7 starts at a negative X and only its
				// overflow shows at the left edge. With pos_ 250, r7.X is -50 and it shows 0–40,
				// and r4 is shifted to 40–160.
				r7.X = -(mainRect_.Width - this.pos_);
				r7.Width = this.gradientSize_;

				fillright = true;
				r4.X = r7.X + this.gradientSize_;
				r4.Width -= r7.X + this.gradientSize_;
			}

			if (pos_ <= this.gradientSize_)
			{
				fillleft = true;
				// The left half would start below zero, so its cut-off part is drawn at the right
				// end. With pos_ 30, leftRect starts at 240, and r5 is narrowed to run from 120 to
				// 240.
				leftRect.X = mainRect_.Width - this.gradientSize_ + this.pos_ ;
				leftRect.Width = this.gradientSize_;
				
				r5.X = r2.X + this.gradientSize_;
				r5.Width = leftRect.X - r5.X;
			}

			Brush brush1 = new System.Drawing.Drawing2D.LinearGradientBrush(r1,color1_, color2_ , 0, true);
			Brush brush2 = new System.Drawing.Drawing2D.LinearGradientBrush(r2, color2_, color1_ , 0, true);
			Brush brushLeft = new System.Drawing.Drawing2D.LinearGradientBrush(leftRect, color1_, color2_, 0, true);
			Brush brushRight = new System.Drawing.Drawing2D.LinearGradientBrush(r7,color2_, color1_ , 0, true);

			Brush background = new SolidBrush(color1_);

			graphics_.FillRectangle(background, r4); // Left bg
			graphics_.FillRectangle(brush1, r1);	// Left gradient
			graphics_.FillRectangle(brush2, r2);	// Right gradient
			graphics_.FillRectangle(background, r5); // Right bg

			if (fillright)
				graphics_.FillRectangle(brushRight, r7);

			if (fillleft)
				graphics_.FillRectangle(brushLeft, leftRect);

			brush1.Dispose();
			brush2.Dispose();
			brushLeft.Dispose();
			brushRight.Dispose();
			background.Dispose();
		}

		protected virtual void OnTick(object sender,	System.Timers.ElapsedEventArgs e)
		{
			this.pos_ += this.stepSize_;
			
			// With width 300 and step 5, pos_ runs 295, 300, 305 and is then reset to 0.
			if (pos_ > mainRect_.Width)
				pos_ = 0;

			this.PaintGradient();
		}

		private void EnumGradient()
		{
			// The picture box auto-sizes to its image, so the control takes its width and adds the
			// bar height to its height.
			this.Width = pictureBox1.Width; 
			this.Height = (int)this.GradientHeight + pictureBox1.Height;

			this.mainRect_.Width = this.Width;
			mainRect_.Location = new PointF(0, this.Height - this.GradientHeight);

			this.pos_ = mainRect_.Width / 2;

			// One percent of the bar width, so 30 percent of a 300-pixel bar gives a band half of
			// 90 pixels, rounded to a whole number.
			decimal one = (decimal)mainRect_.Width / (decimal)100;
			gradientSize_ = (float)Math.Round((decimal)this.GradientSizeInProcent * one);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (graphics_ != null)
					graphics_.Dispose();
				timer_.Stop();
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(328, 56);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// PictureBoxGradient
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pictureBox1
																	  });
			this.Name = "PictureBoxGradient";
			this.Size = new System.Drawing.Size(352, 64);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
