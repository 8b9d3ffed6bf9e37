/*
 * Represents an amount as value × 1000^multiplier. Every arithmetic result is rebuilt through the
 * private constructor, so comparisons can rely on its normal form, and ToString turns the
 * multiplier into a short suffix.
 */
using System;
using System.Globalization;

public class Number {
	public enum Multiplier { Zero, Thousand, Million, Billion, Trillion, Quadrillion, Quintillion, Sextillion, Septillion, Octillion, Nonillion,
		Decillion, Undecillion, Duodecillion, Tredecillion, Quattuordecillion, Quindecillion, Sexdecillion, Septendecillion, Octodecillion,
		Novemdecillion, Vigintillion }

	static readonly string[] suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc", "Ud", "Dd", "Td", "Qt", "Qd", "Sd", "St", "Od", "Nd", "Vg" };

	double value;
	Multiplier multiplier;

	public Number(float value, Multiplier multiplier) : this((double) value, (int) multiplier) {
	}

	//keeps value in [1, 1000) unless the multiplier is Zero, also as a float (saves hold a float); amounts are never negative
	Number(double value, int m) {
		// Zero, negative and NaN inputs leave the defaults, value 0 with multiplier Zero, so a
		// subtraction that would go below zero yields zero.
		if (!(value > 0)) return;
		while (m < 0) { value /= 1000; m++; }
		while (value < 1 && m > 0) { value *= 1000; m--; }
		while (value >= 1000) { value /= 1000; m++; }
		// A double just under 1000, such as 999.99999999, rounds to 1000 as a float; it becomes 1
		// of the next multiplier.
		if ((float) value >= 1000f) { value = 1; m++; }
		this.value = value;
		multiplier = (Multiplier) m;
	}

	public static Number convertToNumber(double value) {
		return new Number(value, 0);
	}

	/// <summary>
	/// Works through log10 so large powers never overflow a double: pow(20, 3) gives log 3.903, m 1
	/// and 10^0.903 = 8, so 8K; b must be positive.
	/// </summary>
	public static Number pow(float b, int exponent) {
		double log = exponent * Math.Log10(b);
		int m = (int) Math.Floor(log / 3);
		return new Number(Math.Pow(10, log - 3 * m), m);
	}

	public Number multiply(Number n) {
		return new Number(value * n.value, (int) multiplier + (int) n.multiplier);
	}

	public Number multiply(double factor) {
		return new Number(value * factor, (int) multiplier);
	}

	public Number add(Number n) {
		// Both sides are aligned to the larger multiplier: 500 plus 2K uses m 1, 0.5 + 2 = 2.5, so
		// 2.5K.
		int m = Math.Max((int) multiplier, (int) n.multiplier);
		return new Number(scaled(m) + n.scaled(m), m);
	}

	public Number subtract(Number n) {
		int m = Math.Max((int) multiplier, (int) n.multiplier);
		return new Number(scaled(m) - n.scaled(m), m);
	}

	double scaled(int m) {
		return value * Math.Pow(1000, (int) multiplier - m);
	}

	/// <summary>
	/// Checking the multiplier first holds because normalized values with a nonzero multiplier lie
	/// in [1, 1000).
	/// </summary>
	int compareTo(Number n) {
		return multiplier != n.multiplier ? ((int) multiplier).CompareTo((int) n.multiplier) : value.CompareTo(n.value);
	}

	public bool isGreaterOrEqualTo(Number n) {
		return compareTo(n) >= 0;
	}

	public bool isGreaterThen(Number n) {
		return compareTo(n) > 0;
	}

	public bool isGreaterThen(double n) {
		return isGreaterThen(convertToNumber(n));
	}

	public bool isSmallerThen(Number n) {
		return compareTo(n) < 0;
	}

	public override bool Equals(object o) {
		Number n = o as Number;
		return n != null && n.getValue() == getValue() && n.multiplier == multiplier;
	}

	public override int GetHashCode() {
		return HashCode.Combine(getValue(), multiplier);
	}

	public float getValue() {
		return (float) value;
	}

	public Multiplier getMultiplier() {
		return multiplier;
	}

	public long toLong() {
		double d = value * Math.Pow(1000, (int) multiplier);
		return d >= long.MaxValue ? long.MaxValue : (long) d;
	}

	//three significant digits at most, cut off rather than rounded up: 950, 12.5K, 3.21M
	public override string ToString() {
		int m = (int) multiplier;
		// p keeps three significant digits, so 12.567 prints 12.5; the 1e-6 stops a stored
		// 12.4999999 from losing a digit, and past the last suffix the power of ten is written,
		// such as e66.
		double p = value >= 100 ? 1 : value >= 10 ? 10 : 100;
		return (Math.Floor(value * p + 1e-6) / p).ToString("0.##", CultureInfo.InvariantCulture) + (m < suffixes.Length ? suffixes[m] : "e" + 3 * m);
	}
}
