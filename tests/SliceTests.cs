using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SliceTests : GameTest
{
	[Fact]
	public void SwipeAcrossTheRodCutsItAndCountsDown ()
	{
		Start ("click 1_1", "swipe 540 1100 540 800");
		Assert.Null (Find ("Rod"));
		Assert.Equal (-1f, Find ("Rod_0").transform.position.z);
		Assert.Equal ("1", Get<Text> ("RemainCut").text);
	}
}
