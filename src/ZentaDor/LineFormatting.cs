/*
 * Stores colored spans for a line, each given by a start index and a length and optionally flagged
 * as a unique-field highlight, in a list created only when the first span is added.
 */
using System;
using System.Collections.Generic;

namespace ZentaDor {
	public class LineFormatting {
		public class Highlight {
			public System.Drawing.Color Color;
			public int Index;
			public int Length;
			public bool IsUniqueFieldHighlight;
			/// <summary>
			/// The three-argument form leaves the unique-field flag false.
			/// </summary>
			public Highlight(System.Drawing.Color color, int index, int length) {
				Color = color;
				Index = index;
				Length = length;
				IsUniqueFieldHighlight = false;
			}
			public Highlight(System.Drawing.Color color, int index, int length, bool isUniqueFieldHighlight) {
				Color = color;
				Index = index;
				Length = length;
				IsUniqueFieldHighlight = isUniqueFieldHighlight;
			}
		}
		/// <summary>
		/// Stays null until an AddHighlight call, so readers must check for null; spans are kept in
		/// the order added.
		/// </summary>
		public List<Highlight> Highlights;

		public void AddHighlight(System.Drawing.Color color, int index, int length) {
			if(Highlights == null)
				Highlights = new List<Highlight>();
			Highlights.Add(new Highlight(color, index, length));
		}
		public void AddHighlight(System.Drawing.Color color, int index, int length, bool isUniqueFieldHighlight) {
			if(Highlights == null)
				Highlights = new List<Highlight>();
			Highlights.Add(new Highlight(color, index, length, isUniqueFieldHighlight));
		}
	}
}
