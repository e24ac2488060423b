using System;
using System.Drawing.Printing;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// Holds the four margins in user units (millimetres or inches) alongside a Margins object in
    /// printer units, clamped to the printer's minimum margins.
    /// </summary>
    internal class InternalMargins
    {
        private const int c_nTWO_DIGITS = 2;
        private const int c_nTEN = 10;
        private const int c_nONE_HUNDRED = 100;

        #region Data

        private float m_fLeft;
        private float m_fRight;
        private float m_fTop;
        private float m_fBottom;
        private Margins m_marginsAffected;
        private readonly Margins m_minMargins;
        private readonly bool m_bIsMetric;

        #endregion

        #region Constructor

        public InternalMargins(Margins margins, Margins minMargins, bool bIsMetric)
        {
            m_bIsMetric = bIsMetric;
            // The Margins instance is kept by reference, so the setters below change the caller's
            // object directly.
            m_marginsAffected = margins;
            m_minMargins = minMargins;
        }


        #endregion

        #region Private methods

        private float Convert(float nMargin, bool bToUser)
        {
            float fConvertedValue;

            if (m_bIsMetric)
            {
                fConvertedValue = MilimetersConvert(nMargin, bToUser);
            }
            else
            {
                fConvertedValue = InchesConvert(nMargin, bToUser);
            }

            return fConvertedValue;
        }

        /// <summary>
        /// Metric path: the printer value is treated as thousandths of an inch, converted to
        /// hundredths of a millimetre, then rounded to whole millimetres. For example, 500 becomes
        /// 1270 and then 127 mm. In reverse, 127 mm gives 1270 and then 500.
        /// </summary>
        private static float MilimetersConvert(float nMargin, bool bToUser)
        {
            float fConvertedValue;

            if (bToUser)
            {
                float fValueInMM = PrinterUnitConvert.Convert((int)nMargin, PrinterUnit.ThousandthsOfAnInch,
                                                              PrinterUnit.HundredthsOfAMillimeter);
                
                // TFS 112216: Weird Behavior (Mass output error)
                // Replaced ceiling function with round to insure margins are rounded up or down symmetrically on the preview window.

                fConvertedValue = (int) Math.Round(fValueInMM / c_nTEN);
            }
            else
            {
                // The cast to int happens before scaling, so any fractional millimetres are
                // dropped. For example, 12.7 mm is treated as 12.
                int nValueInMM = (int)nMargin * c_nTEN;
                fConvertedValue = PrinterUnitConvert.Convert(nValueInMM, PrinterUnit.HundredthsOfAMillimeter,
                                                             PrinterUnit.ThousandthsOfAnInch);
            }

            return fConvertedValue;
        }

        private static float InchesConvert(float nMargin, bool bToUser)
        {
            float fConvertedValue;

            if (bToUser)
            {
                // Inch path: printer units are hundredths of an inch. For example, 50 becomes 0.5
                // in, and 0.5 in converts back to 50.
                fConvertedValue = (nMargin / c_nONE_HUNDRED);
            }
            else
            {
                fConvertedValue = (nMargin * c_nONE_HUNDRED);
            }

            return fConvertedValue;
        }

        #endregion

        #region Public Properties

        public Margins Margins
        {
            get
            {
                return m_marginsAffected;
            }

            set
            {
                if (m_marginsAffected != value)
                {
                    m_marginsAffected = value;
                }
            }
        }

        public float Left
        {
            get
            {
                return m_fLeft;
            }
            set
            {
                // Assigning the same float again does nothing. Otherwise the value is converted to
                // printer units, truncated, and raised to the printer minimum if it is below it.
                // In that case the displayed value is recomputed from the minimum.
                if (m_fLeft != value)
                {
                    
                    // variable nMargin receives the truncate value result from the convert of the data contained in the variable m_fLeft
                    var nMargin = (int)Convert(value, false);
                    float fConvertedToUser;
                    if (nMargin < m_minMargins.Left)
                    {
                        nMargin = m_minMargins.Left;
                        fConvertedToUser = Convert(nMargin, true);
                    }
                    // variable nMargin is greater than or equal to m_minMargins.Left 
                    else
                        fConvertedToUser = value;
                    // This writes into the shared Margins object; the field then stores the value
                    // in user units.
                    Margins.Left = nMargin;
                    // Millimetres are truncated to whole numbers, while inches are rounded to two
                    // decimals. For example, 0.123 in is stored as 12 printer units and shown as
                    // 0.12.
                    if (m_bIsMetric) // TFS112214: If a millimeter, we don't want to round, we want to truncate.
                        m_fLeft = (int) fConvertedToUser;
                    else // otherwise the value will be rounded.
                    m_fLeft = (float)Math.Round(fConvertedToUser, c_nTWO_DIGITS);
                }
            }
        }

        public float Right
        {
            get
            {
                return m_fRight;
            }

            set
            {
                if (m_fRight != value)
                {
                    // variable nMargin receives the truncate value result from the convert of the data contained in the variable m_fRight
                    var nMargin = (int)Convert(value, false);
                    float fConvertedToUser;
                    // Same clamping rule as Left, applied against the right minimum.
                    if (nMargin < m_minMargins.Right)
                    {
                        nMargin = m_minMargins.Right;
                        fConvertedToUser = Convert(nMargin, true);
                    }
                    // variable nMargin is greater than or equal to m_minMargins.Right
                    else
                        fConvertedToUser = value;
                    Margins.Right = nMargin;
                    if (m_bIsMetric) // TFS112214: If a millimeter, we don't want to round, we want to truncate.
                        m_fRight = (int) fConvertedToUser;
                    else // otherwise the value will be rounded.
                    m_fRight = (float)Math.Round(fConvertedToUser, c_nTWO_DIGITS);
                }
            }
        }

        public float Top
        {
            get
            {
                return m_fTop;
            }

            set
            {
                if (m_fTop != value)
                {
                    // variable nMargin receives the truncate value result from the convert of the data contained in the variable m_fTop
                    var nMargin = (int)Convert(value, false);
                    float fConvertedToUser;
                    // Same clamping rule as Left, applied against the top minimum.
                    if (nMargin < m_minMargins.Top)
                    {
                        nMargin = m_minMargins.Top;
                        fConvertedToUser = Convert(nMargin, true);
                    }
                    else
                        fConvertedToUser = value;
                    Margins.Top = nMargin;
                    if (m_bIsMetric) // TFS112214: If a millimeter, we don't want to round, we want to truncate.
                        m_fTop = (int) fConvertedToUser;
                    else // otherwise the value will be rounded.
                    m_fTop = (float)Math.Round(fConvertedToUser, c_nTWO_DIGITS);
                }
            }
        }

        public float Bottom
        {
            get
            {
                return m_fBottom;
            }

            set
            {
                if (m_fBottom != value)
                { 
                    // variable nMargin receives the truncate value result from the convert of the data contained in the variable m_fBottom
                    var nMargin = (int)Convert(value, false);
                    float fConvertedToUser;
                    // Same clamping rule as Left, applied against the bottom minimum.
                    if (nMargin < m_minMargins.Bottom)
                    {
                        nMargin = m_minMargins.Bottom;
                        fConvertedToUser = Convert(nMargin, true);
                    }
                    else
                        fConvertedToUser = value;
                    Margins.Bottom = nMargin;
                    if (m_bIsMetric) // TFS112214: If a millimeter, we don't want to round, we want to truncate.
                        m_fBottom = (int) fConvertedToUser;
                    else // otherwise the value will be rounded.
                    m_fBottom = (float)Math.Round(fConvertedToUser, c_nTWO_DIGITS);
                }
            }
        }

        #endregion

        /// <summary>
        /// This only fills the user-unit fields from the given margins. It neither clamps to the
        /// minimums nor changes the Margins object.
        /// </summary>
        public void Init(Margins marginPageSettings)
        {
            m_fLeft = Convert(marginPageSettings.Left, true);
            m_fRight = Convert(marginPageSettings.Right, true);
            m_fTop = Convert(marginPageSettings.Top, true);
            m_fBottom = Convert(marginPageSettings.Bottom, true);
            
        }
    }
}
