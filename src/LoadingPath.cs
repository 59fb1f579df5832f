/// <summary>
/// Holds the Resources paths used to load the hero, map, barrier and wind info tables, UI tools and
/// scenes.
/// </summary>
public class LoadingPath
{
		public static string herosInfo = "info/jiaoSe";				//HerosInfo path
		public static string mapInfo = "info/diTu";					//MapInfo path
		public static string UITool = "UI/Tool/";
		public static string scene = "Scene/Scene_";
	public static string barrierInfo = "info/zhangAi";
	public static string windInfo = "info/wind";
	
	
}
