// Stand-in for the NGUI plug-in's UITexture: a widget showing its material's texture.
public class UITexture : UIWidget
{
}
