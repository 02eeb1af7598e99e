// Stand-in for the NGUI plug-in's UISprite: a widget naming a sprite of its atlas.
public class UISprite : UIWidget
{
    public string spriteName = "";
}
