/*
 * Holds the settings of one property-to-UDF mapping row and adds helpers to check a list of rows
 * for a duplicate property or UDF name. It also maps each aggregation mode to the project field
 * type that can store its result. A new row starts with the given property name, the "[Add New]"
 * placeholder as UDFName, StringFirstNonBlank as its data type and Activity as its object type.
 */
using System;
using System.Collections.Generic;

namespace ScheduleFromIFC.UserControls
{
    /// <summary>Corresponds to the data in a single row in the dgvUDFPropPropMap</summary>
    internal class UDFPropertMap
    {
        /// <summary>
        /// Names a value type together with how to combine several values into one.
        /// FieldTypeForUDFDataType folds these modes into five field types.
        /// </summary>
        internal enum UDFDataType
        {
            StringFirstNonBlank,
            BoolModal,
            BoolAnyTrue,
            BoolAnyFalse,
            IntegerFirstNonZero,
            IntegerMean,
            IntegerModal,
            IntegerMedian,
            IntegerTotal,
            FloatFirstNonZero,
            FloatMedian,
            FloatTotal,
            URL
        }

        internal enum UDFObjType
        {
            None,
            Bar,
            Activity
        }

        internal string PropertyName;
        internal string UDFName = Langs.GT("UDFNAME_AddNew", "[Add New]");
        internal string FinalName;
        /// <summary>
        /// Left unset, this is StringFirstNonBlank, the enum's first member with value 0.
        /// </summary>
        internal UDFDataType DataType;
        internal UDFObjType UDFObjectType = UDFObjType.Activity;

        internal UDFPropertMap(string PropName)
        {
            this.PropertyName = PropName;
        }

        /// <summary>
        /// Runs a linear scan with a case-sensitive == comparison and stops at the first match. An
        /// empty list gives false, and a null list throws in the foreach.
        /// </summary>
        internal static bool CollectionContainsPropertyName(List<UDFPropertMap> Collection, string Name)
        {
            foreach (UDFPropertMap Item in Collection)
            {
                if (Item.PropertyName == Name)
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool CollectionContainsUDFName(List<UDFPropertMap> Collection, string Name)
        {
            // The placeholder never counts as taken, so any number of rows can show "[Add New]" at
            // once. For example, two new rows both holding the placeholder give false here, and
            // two rows both named "Cost" give true.
            if (Name == Langs.GT("UDFNAME_AddNew", "[Add New]"))
            {
                return false;
            }

            foreach (UDFPropertMap Item in Collection)
            {
                if (Item.UDFName == Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each aggregation mode maps to the field type that can store its single result. For
        /// example, IntegerMean, IntegerMedian and IntegerTotal all give ppInteger, and the three
        /// Float modes give ppFloat.
        /// </summary>
        internal static Teamplan.ppUDTFieldType FieldTypeForUDFDataType(UDFDataType Val)
        {
            switch (Val)
            {
                case UDFDataType.StringFirstNonBlank:
                    return Teamplan.ppUDTFieldType.ppString;
                case UDFDataType.BoolModal:
                case UDFDataType.BoolAnyTrue:
                case UDFDataType.BoolAnyFalse:
                    return Teamplan.ppUDTFieldType.ppBoolean;
                case UDFDataType.IntegerFirstNonZero:
                case UDFDataType.IntegerMean:
                case UDFDataType.IntegerModal:
                case UDFDataType.IntegerMedian:
                case UDFDataType.IntegerTotal:
                    return Teamplan.ppUDTFieldType.ppInteger;
                case UDFDataType.FloatFirstNonZero:
                case UDFDataType.FloatMedian:
                case UDFDataType.FloatTotal:
                    return Teamplan.ppUDTFieldType.ppFloat;
                case UDFDataType.URL:
                    return Teamplan.ppUDTFieldType.ppURL;
                default:
                    // This case is reached only by a value outside the named members, such as an
                    // int cast to UDFDataType.
                    throw new Exception("Unexpected field type in FieldTypeForUDFDataType");
            }
        }
    }


}
