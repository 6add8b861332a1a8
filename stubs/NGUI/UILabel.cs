// Stand-in for NGUI: UILabel holds its text (colour tags such as "[ff2400]" are kept as written).
public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
