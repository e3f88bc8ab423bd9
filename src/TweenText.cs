/// <summary>
/// Counts the label's number from from to to.
/// </summary>
public class TweenText : UITweener
{
	public int from;
	public int to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		GetComponent<UILabel>().text = ((int)UnityEngine.Mathf.Lerp(from, to, factor)).ToString();
	}
}
