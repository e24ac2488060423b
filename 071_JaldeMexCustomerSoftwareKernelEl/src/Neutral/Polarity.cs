using System;
using System.Globalization;
using System.Text;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
	/// <summary>
	/// Pole configuration parsed from or written to codes such as "4P3d+Nr". Two instances are
	/// equal when their counts, neutral ratio and fuse flag all match.
	/// </summary>
	[Serializable]
	public class Polarity : IEquatable<Polarity>
	{
		/// <summary>
		/// Constructeur par défaut.
		/// </summary>
		private Polarity()
		{
            // Text with neither NR nor NS, and null text, keep this Equal ratio.
            this._neutralPhaseCsaRatio = NeutralPhaseRatioEnum.Equal;
		}

		/// <summary>
		/// Pôles interrompus
		/// </summary>
		private int _interruptedPoles;

		/// <summary>
		/// Pôles détectés
		/// </summary>
		private int _detectedPoles;

		/// <summary>
		/// Fusible (F) ou Mécanique (D)
		/// </summary>
		private bool _isFuse;

        /// <summary>
        /// Ratio CSA permettant de connaitre le type de neutre.
        /// </summary>
        private NeutralPhaseRatioEnum _neutralPhaseCsaRatio;

        /// <summary>
        /// DonneLa polarité à partir d'une chaîne de caractères
        /// </summary>
        /// <param name="polarityText"></param>
        public Polarity(string polarityText)
            : this()
        {
            // With null text, both counts stay zero and the polarity is not a fuse.
            if (polarityText != null)
            {
                string polarityUpper = polarityText.ToUpper(CultureInfo.InvariantCulture);

                int index = polarityUpper.IndexOf("P", StringComparison.CurrentCulture);
                if (index == -1)
                {
                    //"2Nr" case
                    this._interruptedPoles = 0;
                }
                else
                {
                    // Only the one character just before "P" is read. In "4P3d+Nr" that is '4'. A
                    // "P" at the very start makes Substring throw, and a non-digit there throws
                    // FormatException.
                    this._interruptedPoles = int.Parse(polarityUpper.Substring(index - 1, 1), CultureInfo.InvariantCulture);
                }

                // either "D", or "F"
                int index2 = polarityUpper.IndexOfAny(new char[] { 'D', 'F' });
                if (index2 == -1)
                {
                    //"2P" case
                    this._detectedPoles = 0;
                }
                else
                {
                    // IndexOfAny finds the first D or F after upper-casing. In "4P3D+NR" that is
                    // at index 3, so the digit read is '3'.
                    this._detectedPoles = int.Parse(polarityUpper.Substring(index2 - 1, 1), CultureInfo.InvariantCulture);
                }

                if (polarityUpper.IndexOf("NR", StringComparison.Ordinal) != -1)
                {
                    this._neutralPhaseCsaRatio = NeutralPhaseRatioEnum.Reduced;
                }
                else if (polarityUpper.IndexOf("NS", StringComparison.Ordinal) != -1)
                {
                    this._neutralPhaseCsaRatio = NeutralPhaseRatioEnum.Oversized;
                }

                // Any 'F' anywhere in the text marks a fuse, not only the one after the detected
                // count.
                this._isFuse = (polarityUpper.IndexOf("F", StringComparison.Ordinal) != -1);
            }
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="interruptedPoles">Valeur des pôles interrompus</param>
        /// <param name="detectedPoles">Valeur des pôles détéctés</param>
        /// <param name="neutralPhaseCsaRatio">Ratio CSA du neutre</param>
        /// <param name="isFuse">Détermine si un fusible ("F"). Mécanique si "D"</param>
        public Polarity(int interruptedPoles, int detectedPoles, NeutralPhaseRatioEnum neutralPhaseCsaRatio, bool isFuse)
            : this()
        {
            //virtual polarity number. One can quickly have coherency check with PoleRatio and Polarity
            int localDetectedPoles = detectedPoles;
            // A neutral that is not Equal is shown as its own "+Nr" or "+Ns" suffix, so it is
            // taken out of the detected count. For example, (4, 4, Reduced, false) stores 3 and
            // prints "4P3d+Nr", the same text the string constructor reads.
            if (neutralPhaseCsaRatio != NeutralPhaseRatioEnum.Equal)
            {
                localDetectedPoles--;
            }

            this._interruptedPoles = interruptedPoles;
            this._detectedPoles = localDetectedPoles;
            this._neutralPhaseCsaRatio = neutralPhaseCsaRatio;
            this._isFuse = isFuse;
        }

        /// <summary>
        /// Pôles interrompus
        /// </summary>
        public int InterruptedPoles
        {
            get { return this._interruptedPoles; }
        }

        /// <summary>
        /// Pôles détectés
        /// </summary>
        public int DetectedPoles
        {
            get { return this._detectedPoles; }
        }

        /// <summary>
        /// Type du Neutre
        /// </summary>
        public NeutralPhaseRatioEnum NeutralPhaseCsaRatio
        {
            get { return this._neutralPhaseCsaRatio; }
        }
        

        /// <summary>
        /// Opérateur d'équivalence
        /// </summary>
        /// <param name="lhs">Première polarité à comparer</param>
        /// <param name="rhs">Deuxième polarité à comparer</param>
        /// <returns>Vrai si les polarités sont équivalentes, Faux autrement</returns>
        public static bool operator ==(Polarity lhs, Polarity rhs)
        {
            // ReferenceEquals is used so that these null checks do not call this operator again.
            // Two nulls compare equal.
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if (ReferenceEquals(lhs, null))
            {
                return false;
            }

            if (ReferenceEquals(rhs, null))
            {
                return false;
            }

            return lhs._interruptedPoles == rhs._interruptedPoles
                   && lhs._detectedPoles == rhs._detectedPoles
                   && lhs._neutralPhaseCsaRatio == rhs._neutralPhaseCsaRatio
                   && lhs._isFuse == rhs._isFuse;
        }

        /// <summary>
        /// Opérateur de différence
        /// </summary>
        /// <param name="lhs">Première polarité à comparer</param>
        /// <param name="rhs">Deuxième polarité à comparer</param>
        /// <returns>Vrai si les polariées ne sont pas egales, Faux autrement</returns>
        public static bool operator !=(Polarity lhs, Polarity rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Surcharge de la méthode <see cref="Object.Equals(object)"/>
        /// </summary>
        /// <param name="obj">Objet a comparé.</param>
        /// <returns>Vrai s'il y a égalité, Faux autrement</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // For any type other than Polarity, "as" gives null, and == then returns false.
            var value = obj as Polarity;
            return this == value;

        }

        /// <summary>
        /// Méthode <see cref="IEquatable{T}"/>
        /// </summary>
        /// <param name="other">Objet a comparé.</param>
        /// <returns>Vrai s'il y a égalité ou Faux autrement</returns>
        public bool Equals(Polarity other)
        {
            return this == other;
        }
        
        /// <summary>
        /// Surcharge de la méthode <see cref="Object.GetHashCode"/>
        /// </summary>
        /// <returns>Retourne le hash code de la représentation textuelle</returns>
        public override int GetHashCode()
        {
            // The hash comes from the text form, so equal polarities always give equal hashes.
            // Polarities that differ only in neutral get different text forms.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Méthode <see cref="Object.ToString()"/>
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            var builder = new StringBuilder();
            // A zero count drops its part of the code. If both counts are zero, the result is an
            // empty string.
            if (this._interruptedPoles != 0)
            {
                builder.Append(this._interruptedPoles.ToString() + "P");
            }

            if (this._detectedPoles != 0)
            {
                if (this._isFuse)
                {
                    builder.Append(this._detectedPoles.ToString() + "f");
                }
                else
                {
                    builder.Append(this._detectedPoles.ToString() + "d");
                }

                // Both fuse ("f") and mechanical ("d") polarities print "+Nr" or "+Ns".
                if (this._neutralPhaseCsaRatio == NeutralPhaseRatioEnum.Reduced)
                {
                    builder.Append("+Nr");
                }
                else if (this._neutralPhaseCsaRatio == NeutralPhaseRatioEnum.Oversized)
                {
                    builder.Append("+Ns");
                }
            }

            return builder.ToString();
        }
	}
}
