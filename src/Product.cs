/*
 * A serializable store item with an id, type, download link, purchase flag and raw bytes; ToString
 * joins all of them except the bytes.
 */
using System;

[Serializable]
public class Product
{
	public string id;

	public string type;

	public string downloadLink;

	public bool isPurchased;

	public byte[] bytes;

	public Product()
	{
	}

	public override string ToString()
	{
		return "ID:" + this.id + " type:" + this.type + " dl:" + this.downloadLink + " p:" + this.isPurchased;
	}
}
