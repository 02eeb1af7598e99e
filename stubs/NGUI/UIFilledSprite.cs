// Stand-in for the NGUI plug-in's UIFilledSprite (a partly filled UISprite).
public class UIFilledSprite : UISprite
{
}
