/*
 * Status bar label showing a busy image and the newest label while any sender has unmatched Bump
 * calls, otherwise "Ready" and a blank image. Bump pushes a label and raises the sender's count;
 * UnBump lowers it and pops top entries whose sender has no count left.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvivo.AmalgamationTool.Properties;

namespace Lorvivo.AmalgamationTool.Controls
{
	internal sealed class ToolStripWhirlygigItem : ToolStripStatusLabel
	{
		readonly Image _whirlygigImage;
		readonly Image _blankImage;
		readonly Dictionary<object, int> _map = new Dictionary<object, int>();
		readonly Stack<WhirlygigStatusEntry> _stack = new Stack<WhirlygigStatusEntry>();

		class WhirlygigStatusEntry
		{
			public string Label { get; private set; }
			public object Sender { get; private set; }

			public WhirlygigStatusEntry(object sender, string label)
			{
				Sender = sender;
				Label = label;
			}
		}

		public ToolStripWhirlygigItem()
		{
			Text = "Ready";
			_whirlygigImage = Resources.Whirligig016D4D0C8;
			_blankImage = Resources.Transparent_16x16;
			Image = _blankImage;
			ImageAlign = ContentAlignment.MiddleLeft;
		}

		public void Bump(object sender, string label)
		{
			// Off-thread calls are re-posted to the strip's thread and return at once.
			if (Parent.InvokeRequired)
			{
				Parent.BeginInvoke((MethodInvoker)(() => Bump(sender, label)));
				return;
			}

			if (Image != _whirlygigImage)
			{
				Image = _whirlygigImage;
			}

			Text = label;

			var entry = new WhirlygigStatusEntry(sender, label);

			_stack.Push(entry);
			if (!_map.ContainsKey(sender))
			{
				_map[sender] = 0;
			}
			_map[sender]++;
			Invalidate();
		}

		public void UnBump(object sender)
		{
			if (Parent.InvokeRequired)
			{
				Parent.BeginInvoke((MethodInvoker)(() => UnBump(sender)));
				return;
			}

			// Requires an earlier Bump by the same sender; otherwise the lookup throws.
			_map[sender]--;
			if (_map[sender] == 0)
			{
				_map.Remove(sender);
			}
			if (_stack.Count > 0)
			{
				// Example: A bumps "Load", B bumps "Merge", A unbumps: B's entry stays on top, so
				// "Merge" shows; A's entry is popped later, once it reaches the top.
				while (_stack.Count > 0 && !_map.ContainsKey(_stack.Peek().Sender))
				{
					_stack.Pop();
				}
			}
			if (_stack.Count == 0)
			{
				Image = _blankImage;
				Text = "Ready";
			}
			else
			{
				Text = _stack.Peek().Label;
			}
			Invalidate();
		}

	}
}
