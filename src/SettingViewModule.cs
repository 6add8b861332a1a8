/*
 * Drives the settings panel: it builds the panel from a prefab, maps music on/off and fourteen
 * language choices to button, label and highlight objects, and keeps the highlights in step with
 * the current state. Clicks do not redraw anything directly. They distribute event 24 (carrying a
 * LanguageType) or event 25 (carrying a bool) through the event manager, and OperateEvent,
 * subscribed to both ids by RegisterEvents, refreshes the highlights and for event 25 also sets
 * AudioListener.volume. ViewOpen sets the starting state from the language data and the audio
 * flag, and it needs the objects that ViewInit collects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingViewModule : ZS_VIEW_INTERFACE, ILanguage, ZS_EVENT_EXECUTE
{
	/// <summary>
	/// Groups one choice's clickable object, its text label and the sprite shown while that choice
	/// is active.
	/// </summary>
	public class SettingButton
	{
		public GameObject m_button;

		public GameObject m_label;

		public GameObject m_sprite;
	}

	private GameObject m_gameObject;

	private UILabel m_musicLabel;

	private UILabel m_languageLabel;

	private GameObject m_closeButton;

	private GameObject musicLabel;

	private GameObject Restore;

	private GameObject RestoreBtn;

	/// <summary>
	/// Key true is the music-on choice and key false is the music-off choice.
	/// </summary>
	private Dictionary<bool, SettingButton> m_musicButtons = new Dictionary<bool, SettingViewModule.SettingButton>();

	/// <summary>
	/// One entry per language on the panel; RefreshLanguageButtons hides every sprite when it is
	/// given a language that is not in this map.
	/// </summary>
	private Dictionary<LanguageType, SettingViewModule.SettingButton> m_languageButtons = new Dictionary<LanguageType, SettingViewModule.SettingButton>();

	/// <summary>
	/// Fetches the module from the data system controller on each access instead of caching it.
	/// </summary>
	private LanguageDataModule GetLanguageDataModule
	{
		get
		{
			return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE);
		}
	}

	public string GetName()
	{
		return ViewNames.SETTING;
	}

	public void ViewDestory()
	{
	}

	/// <summary>
	/// Instantiates the panel, finds its children by name through ViewTools.collectAllGameObjects
	/// and wires click handlers. Indexing the name dictionary throws KeyNotFoundException if the
	/// prefab lacks any listed name, so renamed prefab objects must be renamed here too.
	/// </summary>
	public GameObject ViewInit()
	{
		this.m_gameObject = UnityEngine.Object.Instantiate<GameObject>(LoadController.Load<GameObject>("GamePrefab/UIView/UIOpitionUIView"));
		Dictionary<string, GameObject> dictionary = ViewTools.collectAllGameObjects(this.m_gameObject);
		// Each music entry's button is the other entry's sprite. RefreshMusic(true) shows
		// openMusicSprite, which is the false entry's button, so the sprite on display is the one
		// clicked to switch to the other state.
		this.m_musicButtons.Add(true, new SettingViewModule.SettingButton
		{
			m_button = dictionary["closeMusicSprite"],
			m_label = dictionary["openMusicLabel"],
			m_sprite = dictionary["openMusicSprite"]
		});
		this.m_musicButtons.Add(false, new SettingViewModule.SettingButton
		{
			m_button = dictionary["openMusicSprite"],
			m_label = dictionary["closeMusicLabel"],
			m_sprite = dictionary["closeMusicSprite"]
		});
		UIEventListener.Get(this.m_musicButtons[true].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickOpenMusic);
		UIEventListener.Get(this.m_musicButtons[false].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickCloseMusic);
		this.m_languageButtons.Add(LanguageType.ENGLISH, new SettingViewModule.SettingButton
		{
			m_button = dictionary["english"],
			m_label = dictionary["englishLabel"],
			m_sprite = dictionary["englishSprite"]
		});
		this.m_languageButtons.Add(LanguageType.ITALIAN, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Italian"],
			m_label = dictionary["ItalianLabel"],
			m_sprite = dictionary["ItalianSprite"]
		});
		this.m_languageButtons.Add(LanguageType.SPANISH, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Spanish"],
			m_label = dictionary["SpanishLabel"],
			m_sprite = dictionary["SpanishSprite"]
		});
		this.m_languageButtons.Add(LanguageType.ARABIC, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Arabic"],
			m_label = dictionary["ArabicLabel"],
			m_sprite = dictionary["ArabicSprite"]
		});
		this.m_languageButtons.Add(LanguageType.PORTUGUESE, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Portuguese"],
			m_label = dictionary["PortugueseLabel"],
			m_sprite = dictionary["PortugueseSprite"]
		});
		this.m_languageButtons.Add(LanguageType.GERMAN, new SettingViewModule.SettingButton
		{
			m_button = dictionary["German"],
			m_label = dictionary["GermanLabel"],
			m_sprite = dictionary["GermanSprite"]
		});
		this.m_languageButtons.Add(LanguageType.RUSSIAN, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Russian"],
			m_label = dictionary["RussianLabel"],
			m_sprite = dictionary["RussianSprite"]
		});
		this.m_languageButtons.Add(LanguageType.JAPANESE, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Japanese"],
			m_label = dictionary["JapaneseLabel"],
			m_sprite = dictionary["JapaneseSprite"]
		});
		this.m_languageButtons.Add(LanguageType.KOREAN, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Korean"],
			m_label = dictionary["KoreanLabel"],
			m_sprite = dictionary["KoreanSprite"]
		});
		this.m_languageButtons.Add(LanguageType.FRENCH, new SettingViewModule.SettingButton
		{
			m_button = dictionary["French"],
			m_label = dictionary["FrenchLabel"],
			m_sprite = dictionary["FrenchSprite"]
		});
		this.m_languageButtons.Add(LanguageType.CHINESE, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Chinese"],
			m_label = dictionary["ChineseLabel"],
			m_sprite = dictionary["ChineseSprite"]
		});
		this.m_languageButtons.Add(LanguageType.TRADITIONALCHINESE, new SettingViewModule.SettingButton
		{
			m_button = dictionary["TraditionalChinese"],
			m_label = dictionary["TraditionalChineseLabel"],
			m_sprite = dictionary["TraditionalChineseSprite"]
		});
		this.m_languageButtons.Add(LanguageType.Turkish, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Turkish"],
			m_label = dictionary["TurkishLabel"],
			m_sprite = dictionary["TurkishSprite"]
		});
		this.m_languageButtons.Add(LanguageType.Hindi, new SettingViewModule.SettingButton
		{
			m_button = dictionary["Hindi"],
			m_label = dictionary["HindiLabel"],
			m_sprite = dictionary["HindiSprite"]
		});
		// Each language handler plays the click sound and distributes event 24 with its own
		// LanguageType; the highlight changes only when that event comes back through
		// OperateEvent.
		UIEventListener.Get(this.m_languageButtons[LanguageType.ENGLISH].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickEnglish);
		UIEventListener.Get(this.m_languageButtons[LanguageType.ITALIAN].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickItalian);
		UIEventListener.Get(this.m_languageButtons[LanguageType.SPANISH].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickSpanish);
		UIEventListener.Get(this.m_languageButtons[LanguageType.ARABIC].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickArabic);
		UIEventListener.Get(this.m_languageButtons[LanguageType.PORTUGUESE].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickPortuguese);
		UIEventListener.Get(this.m_languageButtons[LanguageType.GERMAN].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickGerman);
		UIEventListener.Get(this.m_languageButtons[LanguageType.RUSSIAN].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickRussian);
		UIEventListener.Get(this.m_languageButtons[LanguageType.JAPANESE].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickJapanese);
		UIEventListener.Get(this.m_languageButtons[LanguageType.KOREAN].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickKorean);
		UIEventListener.Get(this.m_languageButtons[LanguageType.FRENCH].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickFrench);
		UIEventListener.Get(this.m_languageButtons[LanguageType.CHINESE].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickChinese);
		UIEventListener.Get(this.m_languageButtons[LanguageType.TRADITIONALCHINESE].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickTraditionalchinese);
		UIEventListener.Get(this.m_languageButtons[LanguageType.Turkish].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickTraditionalTurkish);
		UIEventListener.Get(this.m_languageButtons[LanguageType.Hindi].m_button).onClick = new UIEventListener.VoidDelegate(this.OnClickTraditionalHindi);

		// m_musicLabel and musicLabel both refer to the child named musicLabel: the first holds
		// its UILabel, the second the GameObject.
		this.m_musicLabel = dictionary["musicLabel"].GetComponent<UILabel>();
		this.m_languageLabel = dictionary["languageLabel"].GetComponent<UILabel>();

		this.m_closeButton = dictionary["CloseButton"];
		UIEventListener.Get(this.m_closeButton).onClick = new UIEventListener.VoidDelegate(this.OnClickCloseButton);
		this.musicLabel = dictionary["musicLabel"];
		this.Restore = dictionary["Restore"];
		this.RestoreBtn = dictionary["RestoreBtn"];
		UIEventListener.Get(this.RestoreBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickRestoreBtn);

		// Moves the music heading to x = 0 in its parent and keeps its y and z.
		this.musicLabel.transform.localPosition = new Vector3(0f, this.musicLabel.transform.localPosition.y, this.musicLabel.transform.localPosition.z);
		// The restore button gets a click handler above but starts hidden.
		this.RestoreBtn.gameObject.SetActive(false);

        return this.m_gameObject;
	}

	/// <summary>
	/// Sets the highlights and texts from current data but not the volume; in this class
	/// AudioListener.volume changes only while handling event 25.
	/// </summary>
	public void ViewOpen()
	{
		this.RefreshLanguageButtons(this.GetLanguageDataModule.CurrentLanguage);
		this.OnLanguageChange(this.GetLanguageDataModule.CurrentLanguage);
		this.RefreshMusic(ModuleManager.GetExcelDataModule().IsAudioOpen);
	}

	public void ViewClose()
	{
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
		// These subscriptions send events 24 and 25 to OperateEvent, which is how clicks on this
		// panel update its display.
		eventSystem.EventRegister(24, this);
		eventSystem.EventRegister(25, this);
	}
	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
		// Returns before doing anything while the panel has not been created, so for event 25 the
		// volume change is skipped as well.
		if (this.m_gameObject == null)
		{
			return;
		}
		int eventId = eventObject.m_eventId;
		if (eventId != 24)
		{
			if (eventId == 25)
			{
				// The payload is unboxed as bool; true sets volume 1 and false sets 0, which mutes
				// all audio.
				bool flag = (bool)eventObject.m_eventObject;
				AudioListener.volume = (float)(flag ? 1 : 0);
				this.RefreshMusic(flag);
			}
		}
		else
		{
			// The payload is cast to LanguageType; ShareViewModule subscribes to the same event id
			// 24.
			LanguageType languageType = (LanguageType)eventObject.m_eventObject;
			this.RefreshLanguageButtons(languageType);
			this.OnLanguageChange(languageType);
		}
	}

	/// <summary>
	/// Activates the highlight sprite of the matching language and deactivates all others, so at
	/// most one is shown.
	/// </summary>
	private void RefreshLanguageButtons(LanguageType languageType)
	{
		foreach (KeyValuePair<LanguageType, SettingViewModule.SettingButton> keyValuePair in this.m_languageButtons)
		{
			if (keyValuePair.Key == languageType)
			{
				keyValuePair.Value.m_sprite.SetActive(true);
			}
			else
			{
				keyValuePair.Value.m_sprite.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Broadcasts the chosen language as event 24 to every subscriber, this view included.
	/// </summary>
	private void OnLanguageEvent(LanguageType languageType)
	{
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(24, languageType));
	}

	/// <summary>
	/// Same pattern as RefreshLanguageButtons for the two music entries; because of the
	/// cross-wiring in ViewInit, this also hides the button of the state already in effect.
	/// </summary>
	private void RefreshMusic(bool isOpen)
	{
		foreach (KeyValuePair<bool, SettingViewModule.SettingButton> keyValuePair in this.m_musicButtons)
		{
			if (keyValuePair.Key == isOpen)
			{
				keyValuePair.Value.m_sprite.SetActive(true);
			}
			else
			{
				keyValuePair.Value.m_sprite.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Broadcasts the new music state as event 25; this view applies the volume when it receives
	/// it.
	/// </summary>
	private void OnMusicEvent(bool isOpen)
	{
		ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA(25, isOpen));
	}

	/// <summary>
	/// Returns early when ViewTools.ShowConnectTips returns true, so RestoreBuy is reached only
	/// when it returns false.
	/// </summary>
	private void OnClickRestoreBtn(GameObject obj)
	{
		if (ViewTools.ShowConnectTips())
		{
			return;
		}
		Debug.Log("onclick restore btn ");
		PaymentManager.Instance.RestoreBuy();
	}

	/// <summary>
	/// Along with broadcasting the state, plays the click sound and sends a tap event through
	/// UmengUtils; the close handler below does the same with the voice-off event.
	/// </summary>
	private void OnClickOpenMusic(GameObject obj)
	{
		this.OnMusicEvent(true);
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_voiceon);
	}

	private void OnClickCloseMusic(GameObject obj)
	{
		this.OnMusicEvent(false);
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_voiceoff);
	}

	private void OnClickEnglish(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.ENGLISH);
	}

	private void OnClickItalian(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.ITALIAN);
	}

	private void OnClickSpanish(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.SPANISH);
	}

	private void OnClickArabic(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.ARABIC);
	}

	private void OnClickPortuguese(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.PORTUGUESE);
	}

	private void OnClickGerman(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.GERMAN);
	}

	private void OnClickRussian(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.RUSSIAN);
	}

	private void OnClickJapanese(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.JAPANESE);
	}

	private void OnClickKorean(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.KOREAN);
	}

	private void OnClickFrench(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.FRENCH);
	}

	private void OnClickChinese(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.CHINESE);
	}

	private void OnClickTraditionalchinese(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.TRADITIONALCHINESE);
	}

	private void OnClickTraditionalTurkish(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.Turkish);
	}

	private void OnClickTraditionalHindi(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		this.OnLanguageEvent(LanguageType.Hindi);
	}

	/// <summary>
	/// Closes this view through the view system under ViewNames.SETTING, the same name GetName
	/// returns.
	/// </summary>
	private void OnClickCloseButton(GameObject obj)
	{
		ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu", 1f);
		ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(ViewNames.SETTING);
	}

	private void SetMusicLabel()
	{
		this.m_musicLabel.text = LanguageManager.GetInfoByID(13);
	}

	private void SetLanguageLabel()
	{
		this.m_languageLabel.text = LanguageManager.GetInfoByID(14);
	}

	private void SetOpenMusicLabel()
	{
		this.m_musicButtons[true].m_label.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(15);
	}

	private void SetCloseMusicLabel()
	{
		this.m_musicButtons[false].m_label.GetComponent<UILabel>().text = LanguageManager.GetInfoByID(16);
	}

	/// <summary>
	/// The argument is not read: all four labels are refilled from LanguageManager.GetInfoByID with
	/// the fixed ids 13 to 16. ViewOpen and event 24 both call it after RefreshLanguageButtons.
	/// </summary>
	public void OnLanguageChange(LanguageType languageType)
	{
		this.SetMusicLabel();
		this.SetLanguageLabel();
		this.SetOpenMusicLabel();
		this.SetCloseMusicLabel();
	}
}
