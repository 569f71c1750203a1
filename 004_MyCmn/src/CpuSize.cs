/*
 * Holds a data size as a number with a unit, and converts it between units by powers of 1024.
 */
using System;
using System.Text.RegularExpressions;

namespace MyCmn
{
	#region Class: CpuSize

	public class CpuSize
	{
		public double Value { get; set; }
		public CpuSizeEnum Unit { get; set; }
		public CpuSize() { }

		public CpuSize(string Description)
			: this()
		{
			// The first number in the text is taken as the value, and the trimmed text after it is
			// converted to the unit; text with no number leaves the defaults.
			Regex regex = new Regex(@"\d+[\.]?\d*", RegexOptions.Compiled);
			Match match = regex.Match(Description);

			if (!match.Success)
				return;

			this.Value = ValueProc.AsDouble(match.Value, 0d);
			this.Unit = EnumHelper.ToEnum<CpuSizeEnum>(
				MyString.Slice(Description, Description.IndexOf(match.Value) + match.Value.Length).Trim());
		}

		public CpuSize(long Bytes)
			: this()
		{
			this.Value = Bytes;
			this.Unit = CpuSizeEnum.Byte;
		}

		public override string ToString()
		{
			// "0.##" keeps at most two decimals, so 1.5 prints as "1.5" and 2.0 prints as "2".
			return string.Format("{0} {1}",
				this.Value.ToString("0.##"), this.Unit.ToString());
		}

		public CpuSize ChangeUnit(CpuSizeEnum NewUnit)
		{
			var ret = new CpuSize();
			ret.Unit = NewUnit;
			ret.Value = this.Value;

			if (this.Unit == NewUnit)
				return ret;

			// Each step in the enum's integer value counts as a factor of 1024; for example, 2048
			// converted to a unit one step higher becomes 2.
			if (NewUnit > this.Unit)
			{
				ret.Value = this.Value /
					Math.Pow(1024, ValueProc.AsInt(NewUnit, 0, false) - ValueProc.AsInt(this.Unit, 0, false));
			}
			else
			{
				ret.Value = this.Value *
					Math.Pow(1024, ValueProc.AsInt(this.Unit, 0, false) - ValueProc.AsInt(NewUnit, 0, false));
			}

			return ret;
		}

		public string ToSummaryString()
		{
			// Values up to 1024, and any value already in TB, are printed as they are; larger
			// values are divided by 1024 and moved one unit up, repeatedly, so 2048 becomes 2 in
			// the next unit.
			if (
				this.Unit == CpuSizeEnum.TB
				|| this.Value <= 1024)
				return ToString();

			var ret = new CpuSize { Value = this.Value, Unit = this.Unit };

			if (ret.Value > 1024)
			{
				ret.Value = ret.Value / 1024;
				ret.Unit = EnumHelper.ToEnum<CpuSizeEnum>(ValueProc.AsInt(ret.Unit, 0, false) + 1);
				return ret.ToSummaryString();
			}

			return ret.ToString();
		}
	}

	#endregion
}
