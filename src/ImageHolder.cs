/*
 * Holds an Image and an atlas name; Awake and OnDestroy do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageHolder : MonoBehaviour
{
	public Image image;
	public string atlasName;

	private void Awake()
	{
	}

	private void OnDestroy()
	{
	}
}
