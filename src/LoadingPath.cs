/// <summary>
/// Resources paths of the config tables and prefab folders.
/// </summary>
public class LoadingPath
{
		public static string herosInfo = "info/jiaoSe";				//HerosInfo psth
		public static string mapInfo = "info/diTu";					//MapInfo psth
		public static string UITool = "UI/Tool/";
		public static string scene = "Scene/Scene_";
	public static string barrierInfo = "info/zhangAi";
	public static string windInfo = "info/wind";
	
	
}
