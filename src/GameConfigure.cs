/*
 * Keeps one shared static instance of each data table plus player and server info, and passes
 * LitJson data to the matching table's resetInfo, so every scene reads the same tables after a
 * reset call.
 */
using LitJson;

public class GameConfigure
{
	
	public static HerosData herosData = new HerosData();  
	public static MapData mapData = new MapData();
	public static BarrierData barrierData = new BarrierData();
	public static WindData windData = new WindData();
	public static MyInfo myInfo = new MyInfo();
	public static ServerInfo serverInfo = new ServerInfo();
	
	public static void resetHerosData(JsonData data)
	{	
		herosData.resetInfo(data);
	}
	public static void resetMapInfo(JsonData data){
		mapData.resetInfo(data);
	}
	public static void resetBarrierInfo(JsonData data){
		
		barrierData.resetInfo(data);
	}
	public static void resetWindInfo(JsonData data){
		
		windData.resetInfo(data);
	}
	public static void resetMyInfo(JsonData data)
	{
		myInfo .resetInfo(data);
	}

	
	
}
