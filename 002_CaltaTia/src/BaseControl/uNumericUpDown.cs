/*
 * A NumericUpDown that, when SelectText is true, selects its text each time it gains focus, so
 * typing replaces the current value. Otherwise it behaves like the base control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CaltaTia.BaseControl {
    public class uNumericUpDown : NumericUpDown {
        private bool _blnSelectText = false;
        public bool SelectText {
            get {
                return _blnSelectText;
            }
            set {
                _blnSelectText = value;

            }
        }
        private System.ComponentModel.IContainer components = null;

        public uNumericUpDown()
            : base() {
            InitializeComponent();
            this.GotFocus += new EventHandler(uNumericUpDown_GotFocus);
        }

        private void uNumericUpDown_GotFocus(object sender, EventArgs e) {
            if (_blnSelectText) {
                // Selection starts at the first character and covers up to 20 characters of the
                // displayed text.
                this.Select(0, 20);
            }
        }


        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // uNumericUpDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "uNumericUpDown";
            this.ResumeLayout(false);

        }
    }
}
