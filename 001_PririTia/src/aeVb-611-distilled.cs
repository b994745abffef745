/*
 * Runs two asynchronous selection flows on the partial AekBvg class and also defines a rename
 * dialog for a macro name, a set of enums, a singleton marker type and a bindable named item. Both
 * flows stop at once on a cancelled token. When AeGZ is empty they report aeCore.g[144] through
 * AekGW and end. Otherwise they reset AeK5jbk and the message, build ranges with AeQ2q and await a
 * worker on them. Whenever aeCore.AeXkbj is false they await aeCore.Aex3gKZ before touching shared
 * state, then set AeYzK to -1, run AeqVGZ, wait again and finish with AeZ.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia {
    public partial class AekBvg : INotifyPropertyChanged {
        /// <summary>
        /// The indices returned by AeBy mark items in AeQ6zz3y as selected; no item is deselected
        /// here, so earlier selections stay set.
        /// </summary>
        public async Task AeHkvvYX(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (string.IsNullOrEmpty(AeGZ))
            {
                AekGW(aeCore.g[144]);
                return;
            }
            AeK5jbk = false;
            AekGW(string.Empty);
            var ranges = AeQ2q();
            var indices = await AeBy(ranges, cts);
            // The wait happens after AeBy returns and again after AeqVGZ, so AeYzK, the selection
            // and AeZ are only touched once aeCore.AeXkbj is true or Aex3gKZ has completed.
            if (!aeCore.AeXkbj)
                await aeCore.Aex3gKZ;
            AeYzK = -1;
            try
            {
                foreach (int index in indices)
                {
                    // An index equal to or above Count is skipped, e.g. with 3 items an index of 5
                    // selects nothing.
                    if (index < AeQ6zz3y.Count)
                        AeQ6zz3y[index].IsSelected = true;
                }
            }
            catch { }
            await AeqVGZ(cts);
            if (!aeCore.AeXkbj)
                await aeCore.Aex3gKZ;
            AeZ();
        }
        /// <summary>
        /// Same sequence as AeHkvvYX, except that it also waits for aeCore before checking AeGZ,
        /// and its worker AeBv returns a message instead of indices.
        /// </summary>
        public async Task AeghhvX(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (!aeCore.AeXkbj)
                await aeCore.Aex3gKZ;
            if (string.IsNullOrEmpty(AeGZ))
            {
                AekGW(aeCore.g[144]);
                return;
            }
            AeK5jbk = false;
            AekGW(string.Empty);
            var ranges = AeQ2q();
            var message = await AeBv(ranges, cts);
            if (!aeCore.AeXkbj)
                await aeCore.Aex3gKZ;
            AeYzK = -1;
            // An empty or null message leaves the status cleared by the earlier
            // AekGW(string.Empty) call.
            if (!string.IsNullOrEmpty(message))
                AekGW(message);
            await AeqVGZ(cts);
            if (!aeCore.AeXkbj)
                await aeCore.Aex3gKZ;
            AeZ();
        }

        /// <summary>
        /// Every enum here except AeX2yq5w starts with AeVYvQ, so that member has value 0 and is
        /// the default value of a field of that enum type.
        /// </summary>
        public enum Ae1jK7kw { AeVYvQ, AeKZ4b5b, AeX3kZk, AeKZ4bV, Aex2k8z3j, AeJwWG, AeXKzQ, AeKZ6vB, Ae1xX4gJ, Ae2kZVV }
        public enum AeJqB1j { AeVYvQ, Ae2vkB1y, Aekz6y0v, AeK7xGz, Ae2x5kz7v, AekZBY, AexKZ4b, Aekxgq, AeKx0yy, AeX0xgK, Ae1kZ1bZ, AexX2g6b, AeKx3y8w }
        public enum AeKQvK { AeVYvQ, Aev2gGv, Ae9vy6bZ, AeKYVx, AevKv2w, Ae5kYbG, AeVybJ }
        public enum AeKWKV { AeVYvQ, Ae5vG7gX, Ae3k9xW1g, Aex2k5zx, AeKX5wj, AeV5q6qG, AekzV4y, Ae0v5qJq, Ae2kZ0v9g, Ae7kY5vj, Ae7vk3vk, Ae7kyb4z, AekYV3g, AeBZ8zK }
        public enum AeX2yq5w { None, Interactive, Query, Macro }
        public enum AegWQ { AeVYvQ, Ae5kYb2q, Ae9vkVy, Ae0vyKK, Ae3vKBW, Aekx1y7b, AeVqJY, Ae0kXWY, Aevk1y7q }
        public enum AejW8gv { AeVYvQ, AeV5qjZ, Ae6xYQ8g, Aev5qQ4w, AeVK4vX, Ae3j2jY1j, AejK1vg, AejbBV, AeK6yVk }
        public enum AejbqX { AeVYvQ, Ae8v5gGk, AevkVB, Aejw3wj, Aexq6zb, AevYKV, Aex5qZ4w, AeX8xGv, Aek3yv3b, Ae0kxw3w, AeBZ8zK, Ae7kY5vj, Ae7vk3vk, AeJWwQ, Aex1x5gQ, Aev0qJB, AebZzZ, AeB7zZq, Ae7kyb4z, AekYV3g, Aek0xy7k, Ae8v1qjX }
        public enum AejkyK { AeVYvQ, AeV5qjZ, Ae8x0xGZ, Ae1kzv1w, AeKxY3x, AeK4x8y0v, AeXXgX, AeJ8j6yx, Ae5jb5b2x, AejWW4z, AejWw0x, Aejbb7k, Ae8q0yXJ, Ae6xYQ8g, AeJkb8q, AeJWW2w, AeXQ3qZ, Aex6qqq, Ae9jKBJ, Aeq8vx1b, Ae7q9g6jK, Aejz0g4w, AejZGg, Ae6j9wWV, AejQ9z3z, Ae2qGjX, AeQ0jX2v, AeQ1g1jV, Ae7q4zGg }
        public enum Aejkyx { AeVYvQ, AeV5qjZ, Ae6xYQ8g, AeXqzY, Ae5qjxx, Ae1k5zBq, AeQy6xx }
    }
    /// <summary>
    /// Modal-style dialog that shows a macro name for editing and reports OK or Cancel through
    /// DialogResult.
    /// </summary>
    public class AeJjXj : Form {
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private Label label1;
        private TextBox textBoxMacroName;
        private Label label2;
        private Label label3;
        /// <summary>
        /// The passed name fills the text box, so the caller's current name is the starting value.
        /// </summary>
        public AeJjXj(string macroName)
        {
            InitializeComponent();
            textBoxMacroName.Text = macroName;
        }
        /// <summary>
        /// Setting DialogResult before Close lets the caller tell which button ended the dialog.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Returns the text box content as it stands, whether the dialog ended with OK or Cancel,
        /// so callers should check DialogResult first.
        /// </summary>
        internal string AeJ3b3gb() => textBoxMacroName.Text;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// AcceptButton and CancelButton map Enter and Escape to the two buttons, and the text box
        /// has TabIndex 0 so it gets focus first.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOK = new Button();
            buttonCancel = new Button();
            label1 = new Label();
            textBoxMacroName = new TextBox();
            label2 = new Label();
            label3 = new Label();
            SuspendLayout();
            buttonOK.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point);
            buttonOK.Location = new Point(202, 105);
            buttonOK.Margin = new Padding(4);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(90, 25);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            buttonCancel.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point);
            buttonCancel.Location = new Point(300, 105);
            buttonCancel.Margin = new Padding(4);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(90, 25);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point);
            label1.Location = new Point(29, 51);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(223, 17);
            label1.TabIndex = 1;
            label1.Text = "Macro Name (default is cell location)";
            textBoxMacroName.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point);
            textBoxMacroName.Location = new Point(29, 72);
            textBoxMacroName.Margin = new Padding(20, 4, 20, 4);
            textBoxMacroName.Name = "NewMacroName";
            textBoxMacroName.Size = new Size(361, 25);
            textBoxMacroName.TabIndex = 0;
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point);
            label2.ForeColor = Color.DarkGreen;
            label2.Location = new Point(13, 9);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(256, 17);
            label2.TabIndex = 1;
            label2.Text = "Macros are executed in alphabetical order";
            label3.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point);
            label3.ForeColor = Color.DarkGreen;
            label3.Location = new Point(13, 152);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(393, 41);
            label3.TabIndex = 1;
            label3.Text = "Macro names that start with an underscore do not run during Refresh All (e.g. _test)";
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(9f, 21f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(419, 202);
            Controls.Add(textBoxMacroName);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point);
            Margin = new Padding(4);
            Name = "Addin_RenameMacro";
            Text = "PririTia | Rename Macro";
            ResumeLayout(false);
            PerformLayout();
        }
    }
    /// <summary>
    /// The private constructor makes Value the only instance, so it can be compared by reference as
    /// a marker.
    /// </summary>
    public sealed class Ae4vjXw { public static readonly Ae4vjXw Value = new Ae4vjXw(); private Ae4vjXw() { } }
    /// <summary>
    /// Bindable item whose setters always raise PropertyChanged, even when the new value equals the
    /// old one.
    /// </summary>
    public class Ae7xZ4qX : INotifyPropertyChanged {
        private string name;
        private bool isSelected;
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The aeCore.g[108] default is overwritten by the constructor, which assigns the fields
        /// directly and raises no notifications.
        /// </summary>
        private string background = aeCore.g[108];
        public Ae7xZ4qX(string name, bool isSelected, string background)
        {
            this.name = name; this.isSelected = isSelected; this.background = background;
        }
        public string Name { get { return name; } set { name = value; OnPropertyChanged("Name"); } }
        public bool IsSelected { get { return isSelected; } set { isSelected = value; OnPropertyChanged("IsSelected"); } }
        public string Background { get { return background; } set { background = value; OnPropertyChanged("Background"); } }
    }
}
