/*
 * Cost records for COM and data-contract serialization. CostItem carries its CostValues and
 * CostQuantities arrays, while CostSchedule stands alone and CostItem names it only through the
 * CostScheduleID string. Amounts are decimal and cross COM as 16-byte DECIMAL values, so they keep
 * exact base-10 digits, and CostQuantity embeds a Unit struct by value. Each string is a BSTR and
 * each array a SafeArray, either of records or of BSTRs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to cost item data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("4FE2AA97-BFC6-462D-B443-6A6F80A8A49A")]
  [DataContract(Name = "CostItem", Namespace = "")]
  [Serializable()]
  public struct CostItem {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ID", Order = 1)]
	public string ID;

	/// <summary>
	/// Links to a CostSchedule by its ID string; the struct holds no schedule data itself, so
	/// callers match this against CostSchedule.ID.
	/// </summary>
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "CostScheduleID", Order = 2)]
	public string CostScheduleID;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 3)]
	public string Name;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Description", Order = 4)]
	public string Description;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Identification", Order = 5)]
	public string Identification;

	/// <summary>
	/// Each entry has its own Category and Currency, so one item can hold several amounts, even in
	/// different currencies.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "CostValues", Order = 6)]
	public CostValue[] CostValues;

	/// <summary>
	/// Quantity and Unit travel together in each entry, and the array can hold several measures for
	/// the same item.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "CostQuantities", Order = 7)]
	public CostQuantity[] CostQuantities;

	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	[DataMember(Name = "Products", Order = 8)]
	public string[] Products;

	/// <summary>Reserved for future use.</summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "CostItems", Order = 9)]
	public CostItem[] CostItems;
  }

  /// <summary>Allows structured access to cost quantity data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("E7A51C68-7B5C-400F-8D14-3320BB4596C6")]
  [DataContract(Name = "CostQuantity", Namespace = "")]
  [Serializable()]
  public struct CostQuantity {
	/// <summary>
	/// UnmanagedType.Struct on a decimal marshals it as a 16-byte DECIMAL. For example, 12.50 keeps
	/// its two decimal places rather than becoming a binary floating value.
	/// </summary>
	[MarshalAs(UnmanagedType.Struct)]
	[DataMember(Name = "Quantity", Order = 1)]
	public decimal Quantity;

	[DataMember(Name = "Unit", Order = 2)]
	public Unit Unit;
  }

  /// <summary>Allows structured access to project cost schedule data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("1B779A57-B855-49CF-8475-27B468FABAE2")]
  [DataContract(Name = "CostSchedule", Namespace = "")]
  [Serializable()]
  public struct CostSchedule {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ID", Order = 1)]
	public string ID;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 2)]
	public string Name;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Description", Order = 3)]
	public string Description;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "PredefinedType", Order = 4)]
	public string PredefinedType;

	/// <summary>
	/// The submission time is kept as a string, so its format is whatever the sender wrote, and
	/// nothing in this struct parses it.
	/// </summary>
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "SubmittedOn", Order = 5)]
	public string SubmittedOn;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ApplicationName", Order = 6)]
	public string ApplicationName;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ApplicationVersion", Order = 7)]
	public string ApplicationVersion;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "UserID", Order = 8)]
	public string UserID;
  }

  /// <summary>Allows structured access to cost value data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("DA1E286A-8305-4769-88BB-98F448F6742F")]
  [DataContract(Name = "CostValue", Namespace = "")]
  [Serializable()]
  public struct CostValue {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Category", Order = 1)]
	public string Category;

	/// <summary>
	/// Only meaningful together with Currency in the same entry; for example, 100 with two
	/// different currencies gives two different amounts.
	/// </summary>
	[MarshalAs(UnmanagedType.Struct)]
	[DataMember(Name = "AppliedValue", Order = 2)]
	public decimal AppliedValue;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Currency", Order = 3)]
	public string Currency;
  }
}
