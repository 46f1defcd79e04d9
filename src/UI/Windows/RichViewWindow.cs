/*
 * A 400-wide window built from the RichViewWindowContent prefab, instantiated under Root. Its
 * title text and RichView are found by path inside that prefab, so those paths must match the
 * prefab's hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI.Windows
{
	public class RichViewWindow : Window
	{
		public RichView Contents { get; private set; }

		public string Title
		{
			get
			{
				return TitleText.text;
			}
			set
			{
				TitleText.text = value;
			}
		}

		public Text TitleText { get; private set; }

		protected Transform WindowContent { get; private set; }

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			WindowContent = UnityEngine.Object.Instantiate(R.UI.RichViewWindowContent, base.Root).transform;
			TitleText = WindowContent.Find<Text>("Header/Title");
			Contents = WindowContent.Find<RichView>("Body/ScrollView/Viewport/Content");
			Width = 400f;
		}
	}
}
