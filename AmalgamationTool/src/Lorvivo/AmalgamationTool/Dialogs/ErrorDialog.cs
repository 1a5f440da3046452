/*
 * Modal dialog describing an exception through three boxes: its type name, its message and a
 * details box. Setting Exception fills these through OnExceptionChanged, which prefixes the
 * details with a cause category chosen by exception type. BuildError produces the report text
 * shared by the details box and the clipboard button. The report holds local, time zone and UTC
 * time, the machine name, the message, the chain of inner exceptions and one stack trace.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AmalgamationTool.Framework;
using Lorvivo.AmalgamationTool.Exceptions;

namespace Lorvivo.AmalgamationTool.Dialogs
{
	public class ErrorDialog : Form
	{
		private Exception _exception;
		private IContainer components;
		private Panel mButtonPanel;
		private Button mOkButton;
		private TextBox _messageTextBox;
		private TextBox _actionTextBox;
		private Button copyToClipboardButton;
		private TextBox _errorTypetextBox;

		public ErrorDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the error message as displayed to the user.
		/// </summary>
		public string Message
		{
			get { return _messageTextBox.Text; }
			set { _messageTextBox.Text = value; }
		}

		/// <summary>
		/// Gets or sets the exception.
		/// </summary>
		public Exception Exception
		{
			get { return _exception; }
			set
			{
				// A null exception is stored but leaves the displayed text as it was.
				_exception = value;
				if (_exception != null)
				{
					OnExceptionChanged();
				}
			}
		}

		public static void ShowError(Exception e)
		{
			// Shows the dialog modally and disposes it when it closes.
			using (var d = new ErrorDialog { Exception = e })
			{
				d.ShowDialog();
			}
		}

		private void OnExceptionChanged()
		{
			_errorTypetextBox.Text = _exception.GetType().Name;
			Message = _exception.Message;

			var builder = new StringBuilder();

			// UnexpectedException is checked first; configuration and amalgamation exceptions
			// share one text, and anything else counts as external.
			if (_exception is UnexpectedException)
			{
				builder.Append("The error occurred due to a condition that the developer had not anticipated.");
			}
			else if (_exception is ConfigurationErrorsException || _exception is AmalgamationException)
			{
				builder.Append("The error occurred due to a configuration error.");
			}
			else
			{
				builder.Append("The error occurred due to a condition that is beyond the control of the application.");
			}

			builder.AppendLine();
			builder.AppendLine();

			builder.Append(BuildError());

			_actionTextBox.Text = builder.ToString();
		}

		private void CopyToClipboardClicked(object sender, EventArgs e)
		{
			// Copies only the report, without the cause category line.
			Clipboard.SetText(BuildError().ToString());
		}

		private StringBuilder BuildError()
		{
			StringBuilder s = new StringBuilder();

			s.AppendLine("Error Information");
			s.AppendLine("=================");
			s.AppendLine();

			s.AppendFormat("Local Time: {0}", DateTime.Now);
			s.AppendLine();

			s.AppendFormat("Time Zone: {0}", TimeZone.CurrentTimeZone.StandardName);
			s.AppendLine();

			s.AppendFormat("UTC: {0}", DateTime.UtcNow);
			s.AppendLine();

			s.AppendFormat("Workstation: {0}", Environment.MachineName);
			s.AppendLine();

			s.AppendLine();

			s.Append("Message: ");
			// Message is read back from the text box, so it reflects any later change to Message.
			s.Append(Message);

			s.AppendLine();

			if (_exception != null)
			{
				s.AppendLine();
				s.AppendLine("Exception Information");
				s.AppendLine("---------------------");

				s.AppendFormat(
					"Exception ({0}): {1}",
					_exception.GetType().FullName,
					_exception.Message);

				Exception innerException = _exception.InnerException;
				string stackTrace = _exception.StackTrace;

				// Walks the whole inner chain, writing one section per level.
				while (innerException != null)
				{
					s.AppendLine();
					s.AppendLine();
					s.AppendLine("Inner Exception Information");
					s.AppendLine("---------------------------");

					s.AppendFormat(
						"Exception ({0}: {1})",
						innerException.GetType().FullName,
						innerException.Message);

					// The outer stack trace wins; if it is null, the first inner exception that
					// has one supplies it. Example: an outer exception created but never thrown
					// has no trace, so its inner exception's trace is shown.
					stackTrace = stackTrace ?? innerException.StackTrace;
					innerException = innerException.InnerException;
				}

				if (stackTrace != null)
				{
					s.AppendLine();
					s.AppendLine();
					s.AppendLine("Stack Trace");
					s.AppendLine("-----------");
					s.AppendLine(stackTrace);
				}
			}
			return s;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ErrorDialog));
			mButtonPanel = new Panel();
			copyToClipboardButton = new Button();
			mOkButton = new Button();
			_messageTextBox = new TextBox();
			_actionTextBox = new TextBox();
			_errorTypetextBox = new TextBox();
			mButtonPanel.SuspendLayout();
			SuspendLayout();

			// mButtonPanel
			mButtonPanel.Controls.Add(copyToClipboardButton);
			mButtonPanel.Controls.Add(mOkButton);
			mButtonPanel.Dock = DockStyle.Bottom;
			mButtonPanel.Location = new Point(0, 344);
			mButtonPanel.Name = "mButtonPanel";
			mButtonPanel.Size = new Size(477, 30);
			mButtonPanel.TabIndex = 0;

			// copyToClipboardButton
			copyToClipboardButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			copyToClipboardButton.Location = new Point(266, 4);
			copyToClipboardButton.Name = "copyToClipboardButton";
			copyToClipboardButton.Size = new Size(130, 23);
			copyToClipboardButton.TabIndex = 1;
			copyToClipboardButton.Text = "Copy to Clipboard";
			copyToClipboardButton.UseVisualStyleBackColor = true;
			copyToClipboardButton.Click += CopyToClipboardClicked;

			// mOkButton
			mOkButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			mOkButton.DialogResult = DialogResult.OK;
			mOkButton.Location = new Point(402, 3);
			mOkButton.Name = "mOkButton";
			mOkButton.Size = new Size(75, 23);
			mOkButton.TabIndex = 0;
			mOkButton.Text = "Ok";
			mOkButton.UseVisualStyleBackColor = true;

			// _messageTextBox
			_messageTextBox.Dock = DockStyle.Top;
			_messageTextBox.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			_messageTextBox.Location = new Point(0, 40);
			_messageTextBox.Multiline = true;
			_messageTextBox.Name = "_messageTextBox";
			_messageTextBox.ReadOnly = true;
			_messageTextBox.Size = new Size(477, 104);
			_messageTextBox.TabIndex = 1;
			_messageTextBox.Text = "Error Message";
			_messageTextBox.TextAlign = HorizontalAlignment.Center;

			// _actionTextBox
			_actionTextBox.Dock = DockStyle.Fill;
			_actionTextBox.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			_actionTextBox.Location = new Point(0, 144);
			_actionTextBox.Multiline = true;
			_actionTextBox.Name = "_actionTextBox";
			_actionTextBox.ReadOnly = true;
			_actionTextBox.ScrollBars = ScrollBars.Vertical;
			_actionTextBox.Size = new Size(477, 200);
			_actionTextBox.TabIndex = 2;
			_actionTextBox.Text = "Error Details";

			// _errorTypetextBox
			_errorTypetextBox.Dock = DockStyle.Top;
			_errorTypetextBox.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			_errorTypetextBox.Location = new Point(0, 0);
			_errorTypetextBox.Multiline = true;
			_errorTypetextBox.Name = "_errorTypetextBox";
			_errorTypetextBox.ReadOnly = true;
			_errorTypetextBox.Size = new Size(477, 40);
			_errorTypetextBox.TabIndex = 3;
			_errorTypetextBox.Text = "Error Type";
			_errorTypetextBox.TextAlign = HorizontalAlignment.Center;

			// ErrorDialog
			AcceptButton = mOkButton;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = mOkButton;
			ClientSize = new Size(477, 374);
			Controls.Add(_actionTextBox);
			Controls.Add(_messageTextBox);
			Controls.Add(_errorTypetextBox);
			Controls.Add(mButtonPanel);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "ErrorDialog";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Error";
			mButtonPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
