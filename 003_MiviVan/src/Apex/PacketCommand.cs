namespace Apex
{
	/// <summary>
	/// The commands of the packets exchanged with the side viewer over its pipe (see Unity, WritePacket,
	/// ReadPacket).
	/// </summary>
	public enum PacketCommand
	{
		ClearModels,
		SendQbimSize,
		SendQbimChunk,
		Quit,
		Screenshot,
		SaveAsSTL,
		StatsOptions,
		ClassToStatsIDs,
		ShowProducts,
		SolidifyProducts,
		SetMaterialRGB,
		SetOverrideRGB,
		SetOverrideRGBTexUsers,
		BatchProductStateChanges,
		EnableGrowthSimulation,
		SetGrowthSimulation,
		BatchGrowthSimulationChanges,
		ClippingPlaneStartEdit,
		ClippingPlaneSetInfo,
		ClippingPlaneDelete,
		ClippingPlaneGeneratePlaneCap,
		ClippingPlaneRemovePlaneCap,
		CameraAntiAlias_SetQuality,
		AmbientOcclusion_SetQuality,
		CartoonEffect_Mode,
	}
}
