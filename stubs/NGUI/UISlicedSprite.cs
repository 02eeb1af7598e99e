// Stand-in for the NGUI plug-in's UISlicedSprite (a nine-sliced UISprite).
public class UISlicedSprite : UISprite
{
}
