/*
 * Checks two helpers: the MD5 wrapper returns the digest as 32 lowercase hex characters, empty
 * input included, and ItemData.GetNames lists names in Items order.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameTests
{
	[Fact]
	public void Md5SumGivesTheKnownDigests()
	{
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
		Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", MD5Wrapper.Md5Sum("The quick brown fox jumps over the lazy dog"));
	}

	[Fact]
	public void ItemNamesComeInListOrder()
	{
		ItemData data = ScriptableObject.CreateInstance<ItemData>();
		data.Items = new List<Item> { new Item { Name = "Key" }, new Item { Name = "Gear" }, new Item { Name = "Star" } };
		Assert.Equal(new[] { "Key", "Gear", "Star" }, data.GetNames());
	}
}
