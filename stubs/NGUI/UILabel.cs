// Stand-in for the NGUI plug-in's UILabel: a widget holding a text.
public class UILabel : UIWidget
{
    public string text = "";
}
