using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 处理图片的通用方法
/// </summary>
public class LoadPic {
	
	/// <summary>
	/// 通过图片的url将图片转换成image对象
	/// </summary>
	/// <param name="pic">image资源对象</param>
	/// <param name="url">url地址</param>
	public static void loadPic(Image pic,string url){
		
		pic.sprite = null;
		// url is a Resources path with no extension. If nothing loads, icon is null and
		// Sprite.Create throws, leaving the sprite cleared.
		Texture2D icon = Resources.Load (url, typeof(Texture2D))  as Texture2D;
		// The sprite covers the whole texture, with its pivot at the bottom-left corner.
		Sprite img = Sprite.Create (icon, new Rect (0, 0, icon.width, icon.height), new Vector2(0,0)); 
		pic.sprite = img;
	}

	/// <summary>
	/// 通过图片的Texture2D将图片转换成image对象
	/// </summary>
	/// <param name="pic">image资源对象</param>
	/// <param name="texture">图片的Texture2D</param>
	public static void loadPic(Image pic,Texture2D texture){
		Sprite img = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2(0,0)); 
		pic.sprite = img;
	}
}
