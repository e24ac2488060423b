using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{

    /// <summary>
    /// Num, Label, TInfValues and TSupValues are parallel lists; the entry at one index in each
    /// describes the same setting.
    /// </summary>
    [Serializable()]
    public class CurveModuleData
    {
        public CurveData Type { get; set; }

        public CurveDataCode Code { get; set; }

        public List<double> Num { get; set; }


        public List<double> TInfValues { get; set; }

        public List<double> TSupValues { get; set; }

        public List<string> Label { get; set; }

        public CurveValueType Value { get; set; }

        /// <summary>
        /// NaN means no thin setting; ToString prints the step and minimum only when this is a
        /// number.
        /// </summary>
        public double ThinSetting { get; set; }

        public double ThinSettingMinimum { get; set; }


        public CurveModuleData()
        {
            ThinSetting = double.NaN;
        }

        /// <summary>
        /// Sorts Num ascending and moves the matching label and tolerances with each value. Num and
        /// Label must be set, usually via AddValues. Equal values are never swapped, so their order
        /// is kept.
        /// </summary>
        public void SortValues()
        {
            // Using a bubble sort because understandability is better than speed.
            for (int index1 = Num.Count - 1; index1 >= 0; index1--)
            {
                for (int index2 = 1; index2 <= index1; index2++)
                {
                    if (Num[index2 - 1] > Num[index2])
                    {
                        SwapArrays(index2 - 1, index2);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps one position across all parallel lists. Label must be as long as Num. A null or
        /// empty tolerance list is skipped, but a non-empty one shorter than Num throws.
        /// </summary>
        private void SwapArrays(int index1, int index2)
        {
            double tmpNum = Num[index1];
            Num[index1] = Num[index2];
            Num[index2] = tmpNum;

            string tmpString = Label[index1];
            Label[index1] = Label[index2];
            Label[index2] = tmpString;

            if (TInfValues != null && TInfValues.Count > 0)
            {
                tmpNum = TInfValues[index1];
                TInfValues[index1] = TInfValues[index2];
                TInfValues[index2] = tmpNum;
            }

            if (TSupValues != null && TSupValues.Count > 0)
            {
                tmpNum = TSupValues[index1];
                TSupValues[index1] = TSupValues[index2];
                TSupValues[index2] = tmpNum;
            }
        }

        /// <summary>
        /// Num keeps the caller's list itself, so a later sort also reorders that list. Label is
        /// rebuilt to Num's length: extra labels are dropped and missing ones become empty strings,
        /// e.g. 3 values with 1 label give labels [a, "", ""].
        /// </summary>
        public void AddValues(List<double> numCollection, List<string> labelCollection)
        {
            Num = numCollection;
            Label = new List<string>();
            for (int index = 0; index < numCollection.Count; index++)
            {
                if (index < labelCollection.Count)
                {
                    Label.Add(labelCollection[index].ToString());
                }
                else
                {
                    Label.Add("");
                }
            }
        }

        /// <summary>
        /// Stores both lists as given, with no length check against Num; SortValues relies on each
        /// being empty, null or at least as long as Num.
        /// </summary>
        public void AddTInfTSupValues(List<double> tInfCollection, List<double> tSupCollection)
        {
            TInfValues = tInfCollection;
            TSupValues = tSupCollection;
        }

        public override string ToString()
        {
            string toStr = "";
            if (Type != null)
            {
                toStr += "CurveData : " + Type?.ToString() + " / ";
			}
			else
			{
                toStr += "Null CurveData Type / ";
            }

            if (Code != null)
            {
                toStr += "CurveDataCode: " + Code.DataCode + " / ";
            }
            else
            {
                toStr += "CurveDataCode: null / ";
            }

            // Num and Label must be set before this is called.
            toStr += "\r\n NumericValues  ( " + Num.Count.ToString() + " ) : \r\n    ";
            for (int index = 0; index < Num.Count; index++)
            {
                double numWork = Num[index];
                string labelWork = Label[index];
                toStr += labelWork + " => " + numWork.ToString(System.Globalization.CultureInfo.InvariantCulture) + " / ";
            }


            if (TSupValues != null)
            {
                toStr += "\r\n TSupValues  ( " + TSupValues.Count.ToString() + " ) : \r\n    ";
                for (int index = 0; index < TSupValues.Count; index++)
                {
                    double valueWork = TSupValues[index];
                    toStr += valueWork.ToString(System.Globalization.CultureInfo.InvariantCulture) + " / ";
                }
            }


            if (TInfValues != null)
            {
                toStr += "\r\n TInfValues  ( " + TInfValues.Count.ToString() + " ) : \r\n    ";
                for (int index = 0; index < TInfValues.Count; index++)
                {
                    double valueWork = TInfValues[index];
                    toStr += valueWork.ToString(System.Globalization.CultureInfo.InvariantCulture) + " / ";
                }
            }

            // The thin setting block is written only when ThinSetting has been given a number.
            if (!double.IsNaN(ThinSetting))
            {
                toStr += "\r\n ThinSetting  ( Step : " + ThinSetting.ToString() + ", Minimum : " + ThinSettingMinimum.ToString() + " ) : \r\n    ";
            }

            return toStr;
        }
    } //END class CurveModuleData
}//END namespace
