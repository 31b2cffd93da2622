/*
 * Pairs a start with a length; RecordConstraints is a plain list of these with no extra behavior.
 */
using System.Collections.Generic;

namespace ZentaDor {
	public class RecordConstraint {
		public int Start;
		public int Length;

		public RecordConstraint(int start, int length) {
			Start = start;
			Length = length;
		}
	}
	public class RecordConstraints : List<RecordConstraint> {
		public RecordConstraints() : base() { }
	}
}
