/*
 * Histograms QuickRandom.UnitFloat. Awake creates a 100×100 texture and one counter per column.
 * Each Update adds ten samples to the counter of the column they fall in, repaints the columns as
 * gray bars and draws the texture at five times its size.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
	public class RandomBenchmark : MonoBehaviour
	{
		private readonly Dictionary<int, int> _counts = new Dictionary<int, int>();

		private int _count;

		private QuickRandom _random = new QuickRandom();

		private Texture2D _texture;

		public void Awake()
		{
			_texture = new Texture2D(100, 100);
			_texture.filterMode = FilterMode.Point;
			for (var i = 0; i < _texture.width; ++i)
			{
				_counts.Add(i, 0);
			}
		}

		public void Update()
		{
			for (var i = 0; i < 10; ++i)
			{
				++_counts[(int)(GetValue() * _texture.width)];
				++_count;
			}
			GUIHelper.Draw(() =>
			{
				var pixels = _texture.GetPixels();
				for (var x = 0; x < _texture.width; ++x)
				{
					var count = _counts[x];
					// An even share of total/100 gives (total/100)/(total/30)×100 = 30 pixels, so
					// a uniform source shows bars about 30 pixels tall.
					var value = count / (_count / 30f) * _texture.height;
					for (var y = 0; y < _texture.height; ++y)
					{
						pixels[x + y * _texture.width] = y < value ? Color.gray : Color.white;
					}
				}
				_texture.SetPixels(pixels);
				_texture.Apply();
				GUI.DrawTexture(new Rect(10, 10, _texture.width * 5, _texture.height * 5), _texture);
			});
		}

		private float GetValue()
		{
			return _random.UnitFloat();
		}
	}
}
