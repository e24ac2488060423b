using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
	/// <summary>
	/// This class defines a list of zero or several ranges of versions.
	/// </summary>
	public class VersionRange : IEnumerable<long>
	{
		/// <summary>
		/// Defines the text-based format for defining the versions. It is a comma-separated list, where each entry is
		/// a positive integer, a wildcard, or a hyphen-delimited range, as follows:
		/// <para>0,3,5,6 : Set of versions, listed explicitly</para>
		/// <para>17-24 : Contiguous range of versions, specified by its boundaries</para>
		/// <para>* : All possible versions</para>
		/// <para>5,6,8-* : a contiguous range, unbounded on one side</para>
		/// <para>4,9,15,20-32 : combination of versions and ranges, only 9, 20 to 32 and 15 are present</para>
		/// </summary>
		static Regex versionsParser = new Regex(@"^\s*((?<version>\d+|\*)|((?<min>\d+)\s*-\s*(?<max>\d+|\*)))(\s*,\s*((?<version>\d+)|((?<min>\d+)\s*-\s*(?<max>(\d+|\*)))))*\s*$",
			RegexOptions.Compiled | RegexOptions.CultureInvariant // performance related options
			| RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.Singleline); // usual general behavior flags


		/// <summary>
		/// Convert an textual representation of the versions (see format above) into an instance of this class.
		/// </summary>
		/// <param name="versions">Textual representation of the versions.</param>
		/// <exception cref="ArgumentNullException">The <em>versions</em> parameter is a null reference (<em>Nothing</em> in
		/// Visual Basic).</exception>
		/// <exception cref="FormatException">The <em>versions</em> parameter does not match the required format.</exception>
		/// <remarks>One designer's decision has been taken: This method is intended for the instrumentation of already defined behavior.
		/// It does not receive the <em>IFormatProvider</em> parameter, as it is the semantic of the culture to be explicitly defined by the caller, not
		/// only the format passed into the function.</remarks>
		public VersionRange(string versions)
		{
			if (versions == null)
			{
				throw new ArgumentNullException("versions");
			}

			// Only a full match passes, so trailing text or an empty list ends in the
			// FormatException below.
			Match match = versionsParser.Match(versions);
			isOpenEnded = false;

			if (!match.Success)
			{
				throw new FormatException(String.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.IncorrectFormatVersion, versions));
			}

			List<long> result = new List<long>();
			long openMin = 0;

			// first, deal with the individual version entries
			foreach (Capture version in match.Groups["version"].Captures)
			{
				// A lone "*" may appear only as the first entry, so any single version seen after
				// it makes the list invalid.
				if (isOpenEnded)
				{
					throw new FormatException(String.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.IncorrectFormatVersion, versions));
				}
				if (0 == version.Value.CompareTo("*"))
				{
					// A bare "*" records version 1 as the lower bound and marks the range
					// open-ended; the bit array then holds a single flag.
					result.Add(1);
					openMin = 1;
					isOpenEnded = true;
				}
				else
				{
					result.Add(Convert.ToInt64(version.Value, CultureInfo.InvariantCulture));
				}
			}

			// second, deal with (potentially several) ranges
			Group min = match.Groups["min"];
			Group max = match.Groups["max"];
			// number of minimum values and maximum values is the same
			for (int i=0; i<min.Captures.Count; i++)
			{
				// Any range after an open-ended entry is rejected, as is a second open-ended
				// range, since only one unbounded tail can be kept.
				if (isOpenEnded)
				{
					throw new FormatException(String.Format(CultureInfo.CurrentUICulture, NonLocalizedResources.IncorrectFormatVersion, versions));
				}

				// the current range -- minv to maxv
				long minv = Convert.ToInt64(min.Captures[i].Value, CultureInfo.InvariantCulture);

				// An open range such as "7-*" stores only its minimum; Includes() treats every
				// value above MaxVersion as present.
				if (0 == max.Captures[i].Value.CompareTo("*"))
				{
					// "7-"
					result.Add(minv);
					openMin = minv;
					isOpenEnded = true;
				}
				else
				{
					long maxv = Convert.ToInt64(max.Captures[i].Value, CultureInfo.InvariantCulture);
					// Each version of a closed range gets its own entry, so "17-24" adds eight
					// values; a range with min above max adds nothing.
					for (long j=minv; j <= maxv; j++)
					{
						result.Add(j);
					}
				}
			}

			// Sorting makes the first and last entries the bounds. Duplicates such as "3,3" or
			// "2,1-4" are harmless, because they set the same flag twice.
			result.Sort();
			minVersion = result[0];
			maxVersion = result[result.Count - 1];

			// Flags are indexed relative to the smallest version, so "20-32" needs 13 flags, not
			// 33.
			offset = minVersion;
			// that is, minVersion==0 maps at position 0 in the array

			bool[] flags = new bool[maxVersion - minVersion + 1];
			foreach (long version in result)
			{
				flags[version - offset] = true;
			}
			if (isOpenEnded)
			{
				for (long v = openMin; v <= maxVersion; v++)
				{
					flags[v - offset] = true;
				}
			}
			
			this.versions = new BitArray(flags);
		}


		/// <summary>
		/// Indicate whether a given version is part of this range.
		/// </summary>
		/// <param name="version">Version considered.</param>
		/// <returns><em>true</em>, if the version is part of this range. <em>false</em>, otherwise.</returns>
		public bool Includes(long version)
		{
			// Open-ended instances accept anything above MaxVersion, but versions below MinVersion
			// are still tested against the flags or rejected.
			if (version > maxVersion && IsOpenEnded) // this is valid for "greater-than" range instances
			{
				return true;
			}
			if (version > maxVersion || version < minVersion)
			{
				return false;
			}
			// The cast to int is valid because the version is within [minVersion, maxVersion], the
			// span the array was built for.
			return versions[(int) (version-offset)];
		}


		/// <summary>
		/// Indicate whether all the version present in this instance of the class are contiguous.
		/// </summary>
		/// <returns><em>true</em>, if all versions are contiguous. <em>false</em> otherwise.</returns>
		public bool IsContiguous
		{
			get
			{
				// The result is worked out once and cached; this works because the flags never
				// change after construction.
				if (proximity == Proximity.Undefined)
				{
					for (long i=minVersion; i<=maxVersion; i++)
					{
						if (!versions[(int)(i-offset)])
						{
							proximity = Proximity.Discontiguous;
							return false;
						}
					}
					proximity = Proximity.Contiguous;
					return true;
				}
				else
				{
					return proximity == Proximity.Contiguous;
				}
			}
		}


		/// <summary>
		/// The smaller version defined for this instance of the class.
		/// </summary>
		public long MinVersion
		{
			get
			{
				return minVersion;
			}
		}


		/// <summary>
		/// The maximum version defined for this instance of the class. 
		/// <para>Use IsOpenEnded, if you want to know whether this value is indicative only</para>
		/// </summary>
		public long MaxVersion
		{
			get
			{
				return maxVersion;
			}
		}


		/// <summary>
		/// Indicate whether there could be other versions defined beyond <em>MaxVersion</em>.
		/// </summary>
		public bool IsOpenEnded
		{
			get
			{
				return isOpenEnded;
			}
		}


		public IEnumerator<long> GetEnumerator()
		{
			// The enumeration yields only the stored flags, so an open-ended range stops at
			// MaxVersion.
			return new BitArrayEnumerator(versions, offset);
		}


		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}


		enum Proximity
		{
			Undefined = 0,
			Contiguous = 1,
			Discontiguous = 2,
		}
		Proximity proximity; // status of the "versions" array.


		private long offset;
		private BitArray versions;
		private long minVersion;
		private long maxVersion;
		private bool isOpenEnded;


		class BitArrayEnumerator : IEnumerator<long>
		{
			public BitArrayEnumerator(BitArray flags, long offset)
			{
				this.flags = flags;
				this.offset = offset;

				Reset();
			}


			/// <summary>
			/// Enumerator interface -- casts Current into desired type.
			/// </summary>
			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}


			/// <summary>
			/// Enumerator interface -- return current value.
			/// </summary>
			public long Current
			{
				get
				{
					// Current is invalid before the first MoveNext and after MoveNext has returned
					// false.
					if (current < 0 || current >= flags.Count)
					{
						throw new InvalidOperationException();
					}
					return current + offset;
				}
			}


			/// <summary>
			/// Enumerator interface -- sets the enumerator to its initial position, which is before the
			/// first element in the collection.
			/// </summary>
			public void Reset()
			{
				current = -1;
			}


			/// <summary>
			/// Enumerator interface -- iterates the enumerator to the next entry, or returns false if
			/// the end has been reached.
			/// </summary>
			/// <returns>true, if current is still within the bounds of the enumerator.
			/// <para><br>false, if no more element is present.</br></para></returns>
			public bool MoveNext()
			{
				// Cleared flags are skipped, so gaps such as the one in "4,9" are not yielded.
				for (int i=current+1; i<flags.Count; i++)
				{
					if (flags[i])
					{
						current = i;
						return true;
					}
				}
				return false;
			}


			/// <summary>
			/// As required by the IDisposable interface -- does nothing at this level.
			/// </summary>
			public void Dispose()
			{
			}

			readonly BitArray flags;
			readonly long offset;
			int current;
		}
	}
}
