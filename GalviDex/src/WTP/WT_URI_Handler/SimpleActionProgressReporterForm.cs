/*
 * Modal progress window that logs steps in a text box, shows the current status in its caption and
 * animates a marquee bar. Init shows the window with ShowDialog and raises Ready once it is shown,
 * so the caller's work must start from Ready on another thread. That work then updates the window
 * through the SafeInvoke-wrapped methods. An INFO toggle switches between a collapsed view showing
 * only the bar and buttons and an expanded view that also shows the log. OK or TearDown closes the
 * window and ends the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;

namespace GalviDex.WTP.WT_URI_Handler {
    public class SimpleActionProgressReporterForm : WTForm {
        private readonly Size ExpandedSize;
        private readonly Size NormalSize;
        private IContainer components;
        private WTButton btnOk;
        private ProgressBar progressBar;
        private WTTextBox txtLog;
        private WTCheckBox btnDetails;
        #region CToR and IDisposable

        public SimpleActionProgressReporterForm() {
            Application.EnableVisualStyles();
            InitializeComponent();

            // Only the height changes between the two views; the width is whatever the designer
            // layout produced.
            NormalSize = new Size(Width, 86);
            ExpandedSize = new Size(Width, 466);

            btnOk.Click += (_, __) => Close();
            // Ready is tied to Shown rather than Load, so work starts only once the window is
            // visible.
            Shown += (_, __) => OnReady();
            // The window always opens collapsed, whatever btnDetails starts as.
            Load += (_, __) => ChangeDetailsVisibility(false);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The maximum is set, but with the marquee style the bar animates without showing a value.
        /// </summary>
        public void Init(int steps) {
            progressBar.Maximum = steps;
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.MarqueeAnimationSpeed = 10;
            Init();
        }

        public void Init() {
            txtLog.Text = "Initializing...";
            btnOk.Focus();
            // Blocks the calling thread until the window closes.
            ShowDialog();
        }

        public void InitProgress(int steps) {
            progressBar.SafeInvoke(pb => pb.Maximum = steps);
        }

        public void PerformProgressStep() {
            progressBar.SafeInvoke(pb => { });
        }

        public void SetProgressStyle(ProgressBarStyle pbStyle) {
            progressBar.SafeInvoke(pb => pb.Style = pbStyle);
        }

        public void StopProgress() {
            // Speed 0 freezes the marquee, which is how a final failure is shown.
            progressBar.SafeInvoke(pb => pb.MarqueeAnimationSpeed = 0);
        }

        public void TearDown() {
            this.SafeInvoke(form => form.Close());
        }

        public void SetStatus(string msg) {
            this.SafeInvoke(form => form.Text = msg);
        }
        #endregion

        #region Ready event
        public event EventHandler Ready;

        private void OnReady() {
            Ready?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods of the IActionProgressReporter interface
        public void ReportAction(string msg) {
            AddLogLine(msg);
        }

        public void ReportActionSuccess(string msg) {
            AddLogLine(msg);
        }

        public void ReportActionFail(string msg, Exception e) {
            AddLogLine(msg + ": " + WTDebug.MessagesChainAsString(e));
        }

        private void AddLogLine(string msg) {
            // Each line is prefixed with CRLF, so the first entry follows the "Initializing..."
            // text on a new line.
            this.SafeInvoke(form => form.txtLog.AppendText("\r\n" + msg));
        }

        #endregion

        #region Details button

        private void btnDetails_CheckedChanged(object sender, EventArgs e) {
            ChangeDetailsVisibility(btnDetails.Checked);
        }

        private void ChangeDetailsVisibility(bool isVisible) {
            if (isVisible) {
                // When growing, the minimum is raised first, and when shrinking, the maximum is
                // lowered first, so the old limit on that side never clamps the new size.
                MinimumSize = Size = MaximumSize = ExpandedSize;
            }
            else {
                MaximumSize = Size = MinimumSize = NormalSize;
            }
        }
        #endregion

        #region Designer layout

        /// <summary>
        /// Designer layout: the min and max sizes fix the width at 676 and allow heights from 86 to
        /// 466, matching the two views, and AcceptButton makes Enter close the window.
        /// </summary>
        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(SimpleActionProgressReporterForm));
            progressBar = new ProgressBar();
            btnOk = new WTButton();
            txtLog = new WTTextBox();
            btnDetails = new WTCheckBox();
            SuspendLayout();
            // progressBar
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.BackColor = SystemColors.Window;
            progressBar.Location = new Point(12, 12);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(507, 23);
            progressBar.TabIndex = 6;
            // btnOk
            btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOk.BaseFont = new Font("Microsoft Sans Serif", 8.25f);
            btnOk.Font = null;
            btnOk.ForeColor = Color.FromArgb(66, 66, 66);
            btnOk.Location = new Point(573, 12);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 5;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = true;
            // txtLog
            txtLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtLog.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            txtLog.Location = new Point(12, 47);
            txtLog.Multiline = true;
            txtLog.Name = "txtLog";
            txtLog.Size = new Size(636, 368);
            txtLog.TabIndex = 9;
            // btnDetails
            btnDetails.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDetails.Appearance = Appearance.Button;
            btnDetails.AutoSize = true;
            btnDetails.Location = new Point(525, 12);
            btnDetails.Name = "btnDetails";
            btnDetails.Size = new Size(42, 23);
            btnDetails.TabIndex = 10;
            btnDetails.Text = "INFO";
            btnDetails.UseVisualStyleBackColor = true;
            btnDetails.CheckedChanged += btnDetails_CheckedChanged;
            // SimpleActionProgressReporterForm
            AcceptButton = btnOk;
            ClientSize = new Size(660, 427);
            Controls.Add(btnDetails);
            Controls.Add(txtLog);
            Controls.Add(progressBar);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximumSize = new Size(676, 466);
            MinimumSize = new Size(676, 86);
            Name = "SimpleActionProgressReporterForm";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
