/*
 * Builds and drives the scrolling credits list. Start creates one Template copy per item from
 * GetItems and appends the logo last. It then sets paddings so the list starts below the screen
 * and the logo can sit centred, and redoes them on every screen resize. Update keeps a slow upward
 * drift, lets PageUp and PageDown fling the list, and closes through a fade-out on Escape or after
 * the list has rested at the bottom for three seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.MainMenu {
    public class CreditsFrameContent : MonoBehaviour {
        [Header("Settings")]
        public Transform Logo;
        public Image LogoImage;
        public Transform Template;
        public ScrollRect ScrollRect;
        public LayoutGroup Contents;

        public CanvasGroup Background;

        private float _endedTime;

        /// <summary>
        /// Mathf.Sqrt makes the fade rise early: t = 0.25 already gives alpha 0.5.
        /// </summary>
        public void OnShow() => StartCoroutine(CoroutineRunner.StartRepeat(1f, t => Background.alpha = Mathf.Sqrt(t)));
        /// <summary>
        /// The parent CreditsFrame is closed only in the completion callback, so the fade-out plays
        /// first; that frame's OnClose then advances the soundtrack.
        /// </summary>
        private void Close() => StartCoroutine(CoroutineRunner.StartRepeat(0.5f, t => Background.alpha= 1f - t, () => GetComponentInParent<CreditsFrame>().Close()));

        /// <summary>
        /// Template child 0 must hold the header Text and child 1 the names Text.
        /// </summary>
        private void Start()  {
            foreach (var item in GetItems()) {
                var content = Instantiate(Template, Contents.transform);
                content.gameObject.SetActive(true);

                var header = content.GetChild(0).GetComponent<Text>();
                header.text = item.Header.ToUpper();
                // The cast truncates, so a base size of 25 times 0.8 gives 20 and 25 times 1.3
                // gives 32.
                header.fontSize = (int) (header.fontSize * item.HeaderFontSizeMultiplier);

                var names = content.GetChild(1).GetComponent<Text>();
                // Swapping spaces for non-breaking spaces keeps each name on one line when long
                // separators wrap the text.
                names.text = string.Join(item.NamesSeparator, item.Names.Select(x => x.Replace(" ", "\u00A0")));
                // This scales the header's already scaled size, not the names' own size: a 20
                // header with multiplier 1 and names multiplier 0.8 gives names of 16.
                names.fontSize = (int) (header.fontSize * item.NamesFontSizeMultiplier);
            }

            // Reparenting after the loop places the logo after every item.
            Logo.transform.SetParent(Contents.transform);
            Logo.gameObject.SetActive(true);

            UpdateContentPaddings();
            UIManager.Current.ScreenSizeChanged.AddListener(() => UpdateContentPaddings());
        }

        /// <summary>
        /// Both paddings are in screen pixels divided by the UI scale. For example, height 1080 at
        /// scale 1 gives a top padding of 1180, which starts the first item 100 units below the
        /// screen bottom. With a 200-high logo, the logo gets 1080/2 − 100 = 440 above and below,
        /// which centres it on screen.
        /// </summary>
        private void UpdateContentPaddings() {
            var contentTop = 100;
            Contents.padding.top = (int) ((Screen.height + contentTop) / UIManager.Current.Scale);

            var logoHeight = (int) LogoImage.rectTransform.sizeDelta.y;
            var logoPadding = Logo.GetComponent<LayoutGroup>();
            var padding = Screen.height / 2 - logoHeight / 2;
            logoPadding.padding.top = (int) (padding / UIManager.Current.Scale);
            logoPadding.padding.bottom = (int) (padding / UIManager.Current.Scale);
        }


        public void Update() {
            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.Escape))) {
                Close();
                return;
            }

            // A large velocity makes a fling; the lerp below eases it back to the drift speed.
            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.PageDown)))
                ScrollRect.velocity = new Vector2(0, +5000);

            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.PageUp)))
                ScrollRect.velocity = new Vector2(0, -5000);

            // Each frame moves the velocity 10% of the way toward (0, 75), so without input the
            // list drifts at a steady speed.
            ScrollRect.velocity = Vector2.Lerp(ScrollRect.velocity, new Vector2(0f, 75f), 0.1f);

            // _endedTime is refreshed on every frame away from the bottom, so the three seconds
            // count only while the list stays within 0.001 of its end.
            if (ScrollRect.verticalNormalizedPosition < 0.001f) {
                if (Time.unscaledTime - _endedTime > 3f)
                    Close();
            } else {
                _endedTime = Time.unscaledTime;
            }
        }

        /// <summary>
        /// The item order is the on-screen order. Two of the lists are shuffled with
        /// OrderBy(Random.value), so their order changes each time the credits are built.
        /// </summary>
        private Item[] GetItems() {
            var game = new Item("QuateRel") {
                HeaderFontSizeMultiplier = 2f
            };

            var supporters = new Item("Supporters", Utils.SupportersHelper.GetSupporters().Select(x => x.Name).ToArray()) {
                NamesFontSizeMultiplier = 0.8f,
                NamesSeparator = "    "
            };

            return new[] {
                game,
                new Item("The game by", new[] {
                            "Daniel Morrow",
                            "Victor Hale"
                        }
                        .OrderBy(_ => Random.value)
                        .ToArray()),
                new Item("Contributors", new[] {
                    LocalCaption("models", "tilemaker"),
                    LocalCaption("vehicles", "Owen Carver (Northgate Studio)"),
                    LocalCaption("models", "Remo"),
                    LocalCaption("Logo/Icons", "pixelbird"),
                    LocalCaption("Sfx", "Lukas \"Echo\" Brandt")
                }),
                new Item("Music by", new[] {
                    "Audio Insurgency"
                }),
                new Item("Translators", Utils.TranslatorsHelper.GetTranslators()
                    .SelectMany(x => x.Value.Select(y => LocalCaption(x.Key, y)))
                    .OrderBy(_ => Random.value)
                    .ToArray()),
                new Item("Ambassadors", new[] {
                    "HARBOR",
                    "transport-fans.example",
                    "Owen Carver",
                    "tilemaker",
                    "railnut",
                    "OKO Benny",
                    "Martin Fields",
                    "Nora \"NorthernExpress\" Pike",
                    "Trackman77",
                    "Tomas Weber",
                    "Silver Comet",
                    "Hugo",
                    "Kevin \"Drift\" Marsh",
                    "Ivan Sorel",
                    "Ferrovia",
                    "Paula Grant",
                    "Pavel Lindqvist",
                    "Egor Brandon",
                }),
                supporters,
                new Item("Thank you!")
            };
        }

        /// <summary>
        /// The job is upper-cased and wrapped in a rich-text size tag of 18 after the name.
        /// </summary>
        private string LocalCaption(string job, string name) => name + " <size=18>" + job.ToUpper() + "</size>";

        private struct Item {
            public string Header;
            public string[] Names;
            public float HeaderFontSizeMultiplier;
            public float NamesFontSizeMultiplier;
            public string NamesSeparator;

            /// <summary>
            /// Because of params, an item built with only a header gets an empty Names array, 1x
            /// font multipliers and a newline separator.
            /// </summary>
            public Item(string header, params string[] names) {
                Header = header;
                Names = names;
                HeaderFontSizeMultiplier = 1f;
                NamesFontSizeMultiplier = 1f;
                NamesSeparator = "\n";
            }
        }
    }
}
