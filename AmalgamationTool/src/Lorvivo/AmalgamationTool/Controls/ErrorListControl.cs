/*
 * Lists amalgamation errors in a four-column list view and exports them as CSV. ShowError adds one
 * group per error, headed by its type, level and message. It adds one row for each nested error
 * or, when there are none, a single row for the error itself. Save walks the rows in order and
 * writes one CSV line each, taking the message from the row's group header and splitting the
 * instance path's bracketed conditions into extra columns. ErrorListItem keeps the error behind
 * each row so that Save can reach it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvivo.AmalgamationTool.Errors;
using Lorvivo.AmalgamationTool.Properties;

namespace Lorvivo.AmalgamationTool.Controls
{
	public class ErrorListControl : UserControl
	{
		private IContainer components;
		private ListView _listView;

		public ErrorListControl()
		{
			InitializeComponent();

			// In the designer only the bare list view is built; the columns and image list are
			// added at run time.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				_listView.SmallImageList = new ImageList();
				_listView.SmallImageList.Images.Add(Resources.Transparent_16x16);

				_listView.View = View.Details;
				_listView.Columns.Add("File");
				_listView.Columns.Add("Line");
				_listView.Columns.Add("Column");
				_listView.Columns.Add("Location");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void Clear()
		{
			_listView.Items.Clear();
		}

		public void ShowError(IAmalgamationError error)
		{
			ListViewGroup g = new ListViewGroup(string.Format("{0} ({1}) - {2} At:", error.GetType().Name, error.ErrorLevel, error.Message), HorizontalAlignment.Left);
			_listView.Groups.Add(g);

			//Show all the contained errors.
			if (error.Errors != null && error.Errors.Count > 0)
			{
				foreach (var item in error.Errors)
				{
					//Show error
					_listView.Items.Add(new ErrorListItem(item) { Group = g });
				}
			}
			else
			{
				var item = new ErrorListItem(error) { Group = g };
				_listView.Items.Add(item);
			}

			// File and location columns fit their content; line and column only need their header
			// width.
			_listView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			_listView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.HeaderSize);
			_listView.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.HeaderSize);
			_listView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		public void Save(System.IO.Stream stream)
		{
			// Disposing the writer also closes the stream passed in.
			using (System.IO.StreamWriter sw = new System.IO.StreamWriter(stream))
			{
				// write column headers
				sw.WriteLine("Filename,Message,LineNumber,LinePosition,InstancePath");

				// iterate over each ListViewItem and concatenate subitems
				// into a comma separated string, then write to csv file
				foreach (ErrorListItem item in _listView.Items)
				{
					IAmalgamationError error = item.Error;
					System.Text.StringBuilder sb = new System.Text.StringBuilder();

					// Filename
					sb.Append(WrapAsCsv(error.Filename));

					// Message
					sb.Append(WrapAsCsv(item.Group.Header));

					// Line Number
					sb.Append(WrapAsCsv(error.LineNumber));

					// Line Position
					sb.Append(WrapAsCsv(error.LinePosition));

					// Instance Path (Location)
					sb.Append(WrapAsCsv(error.InstancePath));

					// Conditions (OR'd and AND'd) in next columns; XML and schema errors have no path
					var conditions = (error.InstancePath ?? string.Empty).Split('[');
					// Example: "/a/b[@x='1' and @y='2']/c[@z='3']" gives the fields "@x='1'",
					// "@y='2'" and "@z='3'"; " or " is not split.
					if (conditions.Count() > 1)
					{
						for (int i = 1; i < conditions.Length; i++)
						{
							var condition = conditions[i];
							if (condition.Contains("]"))
							{
								condition = condition.Substring(0, condition.IndexOf("]", StringComparison.Ordinal));
							}
							var ands = condition.Split(new[] { " and " }, StringSplitOptions.RemoveEmptyEntries);
							if (ands.Length > 1)
							{
								foreach (var and in ands)
								{
									sb.Append(WrapAsCsv(@and));
								}
							}
							else
							{
								sb.Append(WrapAsCsv(condition));
							}
						}
					}

					// Each field ends with a comma, so trimming drops the trailing separator.
					sw.WriteLine(sb.ToString().TrimEnd(','));
				}
			}
		}

		private static string WrapAsCsv(object value)
		{
			// Quotes are doubled and every field is wrapped in quotes, so commas and quotes in
			// values stay inside one field. A null value is written as an empty field.
			var s = Convert.ToString(value).Replace("\"", "\"\"");
			return "\"" + s + "\",";
		}

		private void InitializeComponent()
		{
			_listView = new ListView();
			SuspendLayout();

			// _listView
			_listView.Dock = DockStyle.Fill;
			_listView.Location = new Point(0, 0);
			_listView.Name = "_listView";
			_listView.Size = new Size(150, 150);
			_listView.TabIndex = 0;
			_listView.UseCompatibleStateImageBehavior = false;

			// ErrorListControl
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_listView);
			Name = "ErrorListControl";
			ResumeLayout(false);
		}
	}

	class ErrorListItem : ListViewItem
	{
		public IAmalgamationError Error;

		public ErrorListItem(IAmalgamationError error)
		{
			Error = error;

			Text = error.Filename;
			// A zero line or position is shown as an empty cell.
			SubItems.Add(error.LineNumber == 0 ? "" : error.LineNumber.ToString());
			SubItems.Add(error.LinePosition == 0 ? "" : error.LinePosition.ToString());
			SubItems.Add(error.InstancePath);
		}
	}
}
