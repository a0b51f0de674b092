/*
 * Builds a window of buttons that each forward a click to a static ZennoVex sound call, so sounds
 * play only in response to user clicks. Main starts the message loop with this form, and
 * InitializeComponent wires each button to its handler. The only state shared between handlers is
 * ZennoVex.Silent, which the toggle button flips and mirrors in its own label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WelveVo.ZennoVex;

namespace Demo_ZennoVex
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnBlip;
		private System.Windows.Forms.Button btnOops;
		private System.Windows.Forms.Button btnClick;
		private System.Windows.Forms.Button btnQuestion;
		private System.Windows.Forms.Button btnHorseSnort;
		private System.Windows.Forms.Button btnOink;
		private System.Windows.Forms.Button btnToggleSound;
		private System.Windows.Forms.Button btnOopsAnyway;
		private System.Windows.Forms.Button btnFromFile;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose call, not from the
			// finalizer; components stays null here because nothing in this form assigns it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnBlip = new System.Windows.Forms.Button();
			this.btnOops = new System.Windows.Forms.Button();
			this.btnClick = new System.Windows.Forms.Button();
			this.btnQuestion = new System.Windows.Forms.Button();
			this.btnHorseSnort = new System.Windows.Forms.Button();
			this.btnOink = new System.Windows.Forms.Button();
			this.btnToggleSound = new System.Windows.Forms.Button();
			this.btnOopsAnyway = new System.Windows.Forms.Button();
			this.btnFromFile = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnBlip
			// 
			this.btnBlip.Name = "btnBlip";
			this.btnBlip.TabIndex = 0;
			this.btnBlip.Text = "Blip";
			this.btnBlip.Click += new System.EventHandler(this.btnBlip_Click);
			// 
			// btnOops
			// 
			this.btnOops.Location = new System.Drawing.Point(0, 32);
			this.btnOops.Name = "btnOops";
			this.btnOops.TabIndex = 1;
			this.btnOops.Text = "Oops";
			this.btnOops.Click += new System.EventHandler(this.btnOops_Click);
			// 
			// btnClick
			// 
			this.btnClick.Location = new System.Drawing.Point(0, 64);
			this.btnClick.Name = "btnClick";
			this.btnClick.TabIndex = 2;
			this.btnClick.Text = "Click";
			this.btnClick.Click += new System.EventHandler(this.btnClick_Click);
			// 
			// btnQuestion
			// 
			this.btnQuestion.Location = new System.Drawing.Point(0, 96);
			this.btnQuestion.Name = "btnQuestion";
			this.btnQuestion.TabIndex = 3;
			this.btnQuestion.Text = "Question";
			this.btnQuestion.Click += new System.EventHandler(this.btnQuestion_Click);
			// 
			// btnHorseSnort
			// 
			this.btnHorseSnort.Location = new System.Drawing.Point(0, 168);
			this.btnHorseSnort.Name = "btnHorseSnort";
			this.btnHorseSnort.TabIndex = 4;
			this.btnHorseSnort.Text = "Horse Snort";
			this.btnHorseSnort.Click += new System.EventHandler(this.btnHorseSnort_Click);
			// 
			// btnOink
			// 
			this.btnOink.Location = new System.Drawing.Point(0, 200);
			this.btnOink.Name = "btnOink";
			this.btnOink.TabIndex = 5;
			this.btnOink.Text = "Oink";
			this.btnOink.Click += new System.EventHandler(this.btnOink_Click);
			// 
			// btnToggleSound
			// 
			this.btnToggleSound.Location = new System.Drawing.Point(176, 0);
			this.btnToggleSound.Name = "btnToggleSound";
			this.btnToggleSound.Size = new System.Drawing.Size(104, 23);
			this.btnToggleSound.TabIndex = 6;
			this.btnToggleSound.Text = "Toggle Sound Off";
			this.btnToggleSound.Click += new System.EventHandler(this.btnToggleSound_Click);
			// 
			// btnOopsAnyway
			// 
			this.btnOopsAnyway.Location = new System.Drawing.Point(88, 32);
			this.btnOopsAnyway.Name = "btnOopsAnyway";
			this.btnOopsAnyway.TabIndex = 7;
			this.btnOopsAnyway.Text = "Oops!";
			this.btnOopsAnyway.Click += new System.EventHandler(this.btnOopsAnyway_Click);
			// 
			// btnFromFile
			// 
			this.btnFromFile.Location = new System.Drawing.Point(0, 232);
			this.btnFromFile.Name = "btnFromFile";
			this.btnFromFile.Size = new System.Drawing.Size(224, 23);
			this.btnFromFile.TabIndex = 8;
			this.btnFromFile.Text = "From File ... ~\\HorseWhinny-003.wav";
			this.btnFromFile.Click += new System.EventHandler(this.btnFromFile_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnFromFile,
																		  this.btnOopsAnyway,
																		  this.btnToggleSound,
																		  this.btnOink,
																		  this.btnHorseSnort,
																		  this.btnQuestion,
																		  this.btnClick,
																		  this.btnOops,
																		  this.btnBlip});
			this.Name = "Form1";
			this.Text = "Form1";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void btnToggleSound_Click(object sender, System.EventArgs e)
		{
			ZennoVex.Silent=!ZennoVex.Silent;
			// The label names the action the next click will take, read back from Silent after the
			// flip.
			if (ZennoVex.Silent)
				btnToggleSound.Text="Toggle Sound On";
			else
				btnToggleSound.Text="Toggle Sound Off";
		}

		private void btnBlip_Click(object sender, System.EventArgs e)
		{
			ZennoVex.Blip(false);
		}

		private void btnOops_Click(object sender, System.EventArgs e)
		{
			ZennoVex.Oops(false);
		}

		private void btnOopsAnyway_Click(object sender, System.EventArgs e)
		{
			// Same call as btnOops_Click but passing true, so the two buttons exercise both cases.
			ZennoVex.Oops(true);
		}
		private void btnClick_Click(object sender, System.EventArgs e)
		{
			ZennoVex.Click(false);
		}

		private void btnQuestion_Click(object sender, System.EventArgs e)
		{
			ZennoVex.Question(false);
		}

		private void btnHorseSnort_Click(object sender, System.EventArgs e)
		{
			ZennoVex.Play("HorseSnort-005.wav", true, false);
		}

		private void btnOink_Click(object sender, System.EventArgs e)
		{
			ZennoVex.Play("pig02b.wav", true, false);
		}

		private void btnFromFile_Click(object sender, System.EventArgs e)
		{
			// Unlike the other Play calls, this file name carries an explicit .\ prefix.
			ZennoVex.Play(@".\HorseWhinny-003.wav", true, false);
		}
	}
}
