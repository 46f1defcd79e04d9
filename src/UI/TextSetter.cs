/*
 * Component that fills a Text from a string-providing function. In Manual mode it refreshes only
 * on enable or when Invalidate is called; in Realtime mode it also refreshes each frame, throttled
 * when a cooldown is given. The factory methods reject null arguments, attach a single TextSetter
 * to the text's object, configure it and write the text at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class TextSetter : MonoBehaviour
	{
		public Func<String> ValueProvider { get; set; }

		public Text Target { get; set; }

		public TextSetterUpdateMode UpdateMode { get; set; }

		public float? UpdateCooldown { get; set; }

		public static TextSetter Manual(Text target, Func<String> valueProvider)
		{
			return For(target, valueProvider, TextSetterUpdateMode.Manual);
		}

		public static TextSetter Realtime(Text target, Func<String> valueProvider, float? cooldown = null)
		{
			return For(target, valueProvider, TextSetterUpdateMode.Realtime, cooldown);
		}

		private static TextSetter For(
			Text target, Func<String> valueProvider, TextSetterUpdateMode updateMode, float? cooldown = null)
		{
			if (target == null)
			{
				throw new ArgumentNullException(nameof(target));
			}

			if (valueProvider == null)
			{
				throw new ArgumentNullException(nameof(valueProvider));
			}

			TextSetter instance = target.gameObject.AddComponentSingle<TextSetter>();
			instance.ValueProvider = valueProvider;
			instance.Target = target;
			instance.UpdateMode = updateMode;
			instance.UpdateCooldown = cooldown;
			instance.Invalidate();
			return instance;
		}

		public void OnEnable()
		{
			if (Target == null)
			{
				return;
			}
			Invalidate();
		}

		public void Update()
		{
			if (UpdateMode == TextSetterUpdateMode.Realtime)
			{
				if (UpdateCooldown == null || TimeHelper.OncePerUnscaledTime(UpdateCooldown.Value))
				{
					Invalidate();
				}
			}
		}

		public void Invalidate()
		{
			// Needs both Target and ValueProvider set, which the factory methods guarantee.
			Target.text = ValueProvider();
		}

		public enum TextSetterUpdateMode
		{
			Realtime,
			Manual
		}
	}
}
