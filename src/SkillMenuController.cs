using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen for one skill group, chosen by skillsGroup. Spends crystals from GameControl, reads price
/// tables from GameSettings, and animates the crystal counter toward the real balance.
/// </summary>
public class SkillMenuController : MonoBehaviour {
	public GameObject gameControl;
	private GameControl gameControlScript;
	public GameObject gameSettings;
	private GameSettings gameSettingsScript;
	public GameObject topMenuControl;
	private TopMenuController topMenuControlScript;
	public Sprite skillPointDark;
	public Sprite skillPointGlow;
	public string skillsGroup;
	public GameObject onirsCount;
	public GameObject onirsParticlesEmitter;
	public AudioClip onirsParticlesSound;
	private AudioSource onirsParticlesAudioSource;
	private float lastOnirParticleSound;
	private int visualCoins;
	private int selectedSkillLine;
	public GameObject titleText;
	public GameObject skillsDescrText;
	public GameObject[] skillsObjects;
	public GameObject addSkillpointButton;
	public GameObject selectLevelMenuPrefab;
	public GameObject shopMenuPrefab;
	public string returnFromShopCode; //код для меню, из которого попадаем в меню шоп

	/// <summary>
	/// Finds the shared objects by name, so GameControl, GameSettings and TopMenuController must
	/// already exist in the scene. The counter starts equal to the balance, so Update has nothing
	/// to animate on the first frame.
	/// </summary>
	void Start () 
	{
		gameControl = GameObject.Find("GameControl");
		gameControlScript = gameControl.GetComponent<GameControl>();
		gameSettings = GameObject.Find("GameSettings");
		gameSettingsScript = gameSettings.GetComponent<GameSettings>();
		topMenuControl = GameObject.Find("TopMenuController");
		topMenuControlScript = topMenuControl.GetComponent<TopMenuController>();
		onirsCount.GetComponent<Text>().text = System.Convert.ToString(gameControlScript.coins);
		// If visualCoins started at zero, opening the screen would count up from nothing.
		visualCoins = gameControlScript.coins; //изначально отображаемое и реальное количество монет совпадает
		onirsParticlesAudioSource = onirsParticlesEmitter.GetComponent<AudioSource>();
		makeLocalisation();
		updateSkillsLevelsAndPrices();
	}

	/// <summary>
	/// Localisation keys are 1-based ("Skill1" for skillsObjects[0]). This matches the lineNum
	/// passed to selectSkillLine and the "Skill"+n object names it looks up.
	/// </summary>
	void makeLocalisation()
	{
		titleText.GetComponent<Text>().text  = gameControlScript.languageManager.GetTextValue("SkillsMenu."+skillsGroup+".Title"); //название группы умений
		skillsDescrText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillDescrPlaceholder"); //плейсхолдер для текста с описанием выбранного умения
		for(int i=0; i< skillsObjects.Length; i++)
		{
			skillsObjects[i].transform.Find("Name").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("SkillsMenu."+skillsGroup+".Skill"+System.Convert.ToString(i+1)); //название линии умений
			skillsObjects[i].transform.Find("Name").GetComponent<Text>().fontSize = 60; //устанавливаем более крупный шрифт для юникодного текста
		}
	}

	public void gotoShopMenu()
	{
		gameControlScript.returnFromShopMenu = returnFromShopCode;
		gotoMenu(shopMenuPrefab);
	}

	/// <summary>
	/// Rewrites the level bar and the next price for every line of the current group.
	/// selectSkillLine compares the price text with the SkillMax string, so this must run first
	/// whenever levels change.
	/// </summary>
	void updateSkillsLevelsAndPrices() //обновляет отображаемые уровни умений и стоимость их следующих улучшений
	{
		// A price entry of 0 marks that there is no further upgrade; the line then shows the
		// localised SkillMax text instead of a number. Each level is used as an index into its
		// price array, so it must stay below that array's length.
		string priceLevelString = string.Empty;
		// Groups are matched by exact string. A skillsGroup matching none of the five leaves every
		// line unchanged.
		if(skillsGroup == "Magic")
		{
			updateOneSkillLineVisualisation(skillsObjects[0],gameControlScript.skillMagicFireRate); //обновляем визуализацию уровня линии умения
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesMagicFireRate[gameControlScript.skillMagicFireRate]); //цена следующего улучшения или сообщение, если все улучшения куплены
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[0].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString; //отображаем цену или сообщение
			
			updateOneSkillLineVisualisation(skillsObjects[1],gameControlScript.skillMagicProjectileSpeed);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesMagicProjectileSpeed[gameControlScript.skillMagicProjectileSpeed]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[1].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[2],gameControlScript.skillMagicDamageHP);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesMagicDamageHP[gameControlScript.skillMagicDamageHP]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[2].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[3],gameControlScript.skillMagicSkill);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesMagicSkill[gameControlScript.skillMagicSkill]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[3].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[4],gameControlScript.skillMagicDamageArmor);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesMagicDamageArmor[gameControlScript.skillMagicDamageArmor]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[4].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;
		}
		if(skillsGroup == "Tree")
		{
			updateOneSkillLineVisualisation(skillsObjects[0],gameControlScript.skillTreeHP); //обновляем визуализацию уровня линии умения
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesTreeHP[gameControlScript.skillTreeHP]); //цена следующего улучшения или сообщение, если все улучшения куплены
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[0].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString; //отображаем цену или сообщение
			
			updateOneSkillLineVisualisation(skillsObjects[1],gameControlScript.skillTreeRegen);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesTreeRegen[gameControlScript.skillTreeRegen]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[1].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[2],gameControlScript.skillTreeOnirsIncome);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesTreeOnirsIncome[gameControlScript.skillTreeOnirsIncome]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[2].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;
		}
		if(skillsGroup == "Fair")
		{
			updateOneSkillLineVisualisation(skillsObjects[0],gameControlScript.skillFairFireRate); //обновляем визуализацию уровня линии умения
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFairFireRate[gameControlScript.skillFairFireRate]); //цена следующего улучшения или сообщение, если все улучшения куплены
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[0].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString; //отображаем цену или сообщение
			
			updateOneSkillLineVisualisation(skillsObjects[1],gameControlScript.skillFairDamage);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFairDamage[gameControlScript.skillFairDamage]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[1].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[2],gameControlScript.skillFairCooldown);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFairCooldown[gameControlScript.skillFairCooldown]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[2].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

		}
		if(skillsGroup == "Fireball")
		{
			updateOneSkillLineVisualisation(skillsObjects[0],gameControlScript.skillFireballDamageArmor); //обновляем визуализацию уровня линии умения
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFireballDamageArmor[gameControlScript.skillFireballDamageArmor]); //цена следующего улучшения или сообщение, если все улучшения куплены
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[0].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString; //отображаем цену или сообщение
			
			updateOneSkillLineVisualisation(skillsObjects[1],gameControlScript.skillFireballFireRate);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFireballFireRate[gameControlScript.skillFireballFireRate]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[1].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[2],gameControlScript.skillFireballSkill);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFireballSkill[gameControlScript.skillFireballSkill]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[2].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[3],gameControlScript.skillFireballSplashsize);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFireballSplashsize[gameControlScript.skillFireballSplashsize]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[3].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[4],gameControlScript.skillFireballDamageHP);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesFireballDamageHP[gameControlScript.skillFireballDamageHP]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[4].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;
		}
		if(skillsGroup == "Nut")
		{
			updateOneSkillLineVisualisation(skillsObjects[0],gameControlScript.skillNutExplosionSize); //обновляем визуализацию уровня линии умения
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesNutExplosionSize[gameControlScript.skillNutExplosionSize]); //цена следующего улучшения или сообщение, если все улучшения куплены
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[0].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString; //отображаем цену или сообщение
			
			updateOneSkillLineVisualisation(skillsObjects[1],gameControlScript.skillNutDamage);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesNutDamage[gameControlScript.skillNutDamage]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[1].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[2],gameControlScript.skillNutCooldown);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesNutCooldown[gameControlScript.skillNutCooldown]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[2].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;

			updateOneSkillLineVisualisation(skillsObjects[3],gameControlScript.skillNutHP);
			priceLevelString = System.Convert.ToString(gameSettingsScript.skillPricesNutHP[gameControlScript.skillNutHP]);
			if(priceLevelString == "0")
			{
				priceLevelString = gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax");
			}
			skillsObjects[3].transform.Find("UpgradePrice").GetComponent<Text>().text = priceLevelString;
		}

	}

	/// <summary>
	/// Splits a level into full tens and the remainder. Level 23 shows "2" with Progress1..3
	/// glowing and Progress4..9 dark. Level 20 shows "2" with all nine stripes dark, because only
	/// stripes 1..9 exist.
	/// </summary>
	void updateOneSkillLineVisualisation(GameObject line, int level)//обновляет визуализацию уровня для выбранной линии умений
	{
		// The remainder is 0..9, which matches the nine stripe objects Progress1..Progress9.
		int lastLevelProgress = level%10; //остаток от деления на 10 (число повторений достигается делением)
		// level/10 is integer division already, so the floor does not change the result.
		string fullRepeats = System.Convert.ToString(Mathf.FloorToInt(level/10)); //целая часть
		line.transform.Find("UpgradeLevel").GetComponent<Text>().text = fullRepeats; //устанавливаем количество успешных полных улучшений за уровень
		for(int i = 1; i<10; i++) //цикл по всем строкам-заполнителям полос прогресса
		{
			Sprite stripe = new Sprite(); //временная переменная для хранения ссылки на картинку из атласа
			// A stripe glows while its number is at or below the remainder.
			if(i > lastLevelProgress)
			{
				stripe = skillPointDark; //если полоса прогресса выше выполненного уровня, она заполняется тусклым спрайтом
			}
			else
			{
				stripe = skillPointGlow; //а если не выше - то ярким спрайтом
			}
			line.transform.Find("Progress"+System.Convert.ToString(i)).GetComponent<Image>().sprite = stripe;
		}
	}

	/// <summary>
	/// Developer shortcut. The counter animates toward the new balance in Update.
	/// </summary>
	public void addCheatCoins()
	{
		gameControlScript.addCoins(10000); //начисляем 10000 кристаллов
	}

	/// <summary>
	/// Developer shortcut. It puts each level on the last index of its price array, the highest
	/// index that can be read without going out of range. It then saves and redraws the screen.
	/// </summary>
	public void cheatOpenAllSkills()
	{
		//устанавливаем последний доступный уровень согласно длине массива цен для категорий умений
		gameControlScript.skillMagicFireRate = gameSettingsScript.skillPricesMagicFireRate.Length - 1;
		gameControlScript.skillMagicProjectileSpeed = gameSettingsScript.skillPricesMagicProjectileSpeed.Length - 1;
		gameControlScript.skillMagicDamageHP = gameSettingsScript.skillPricesMagicDamageHP.Length - 1;
		gameControlScript.skillMagicSkill = gameSettingsScript.skillPricesMagicSkill.Length - 1;
		gameControlScript.skillMagicDamageArmor = gameSettingsScript.skillPricesMagicDamageArmor.Length - 1;
		gameControlScript.skillTreeHP = gameSettingsScript.skillPricesTreeHP.Length - 1;
		gameControlScript.skillTreeRegen = gameSettingsScript.skillPricesTreeRegen.Length - 1;
		gameControlScript.skillTreeOnirsIncome = gameSettingsScript.skillPricesTreeOnirsIncome.Length - 1;
		gameControlScript.skillFairFireRate = gameSettingsScript.skillPricesFairFireRate.Length - 1;
		gameControlScript.skillFairDamage = gameSettingsScript.skillPricesFairDamage.Length - 1;
		gameControlScript.skillFairCooldown = gameSettingsScript.skillPricesFairCooldown.Length - 1;
		gameControlScript.skillFireballDamageArmor = gameSettingsScript.skillPricesFireballDamageArmor.Length - 1;
		gameControlScript.skillFireballFireRate = gameSettingsScript.skillPricesFireballFireRate.Length - 1;
		gameControlScript.skillFireballSkill = gameSettingsScript.skillPricesFireballSkill.Length - 1;
		gameControlScript.skillFireballSplashsize = gameSettingsScript.skillPricesFireballSplashsize.Length - 1;
		gameControlScript.skillFireballDamageHP = gameSettingsScript.skillPricesFireballDamageHP.Length - 1;
		gameControlScript.skillNutExplosionSize = gameSettingsScript.skillPricesNutExplosionSize.Length - 1;
		gameControlScript.skillNutDamage = gameSettingsScript.skillPricesNutDamage.Length - 1;
		gameControlScript.skillNutCooldown = gameSettingsScript.skillPricesNutCooldown.Length - 1;
		gameControlScript.skillNutHP = gameSettingsScript.skillPricesNutHP.Length - 1;
		gameControlScript.Save();
		updateSkillsLevelsAndPrices(); //обновляем отображение уровня умений и стоимость их улучшения
	}

	/// <summary>
	/// Developer shortcut that marks keys "1-1" through "4-13" as open, 4 regions by 13 levels.
	/// Keys outside that range are left as they are.
	/// </summary>
	public void cheatOpenAllLevels()
	{
		for(int r = 1; r<=4; r++)
		{
			for(int l = 1; l<=13; l++)
			{
				gameControlScript.levelsOpen[r+"-"+l] = true;
			}
		}
		gameControlScript.Save();
	}

		/// <summary>
		/// Sets 3 stars for the "-2" and "-3" entries of each of the 52 levels. The total is
		/// written as 4 × 13 × 6 = 312, replacing the earlier count rather than adding to it.
		/// </summary>
		public void cheatOpenAllStars()
	{
		int starsCollected = 0;
		for(int r = 1; r<=4; r++)
		{
			for(int l = 1; l<=13; l++)
			{
				gameControlScript.levelsStars[r+"-"+l+"-2"] = 3;
				gameControlScript.levelsStars[r+"-"+l+"-3"] = 3;
				starsCollected = starsCollected + 6;
			}
		}
		gameControlScript.starsCollected = starsCollected; //количество собранных звезд
		gameControlScript.Save();
	}

	/// <summary>
	/// lineNum is 1-based and must match both a "SkillN" object name and a localisation key. The
	/// upgrade button is shown first and hidden again only when the line already displays the
	/// SkillMax text.
	/// </summary>
	public void selectSkillLine(int lineNum) //обработчик нажатия кнопки категории умений
	{
		addSkillpointButton.SetActive(true);
		selectedSkillLine = lineNum; //запоминаем выбранную линию умений
		skillsDescrText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("SkillsMenu."+skillsGroup+".Skill"+System.Convert.ToString(lineNum)+".Descr"); //устанавливаем в текстовое поле описания текст из спец. файла для линии умений
		// Every button tagged SkillMenuSkillBut is reset before the selected one is highlighted,
		// so only one line stays highlighted.
		GameObject[] skillsButtons = GameObject.FindGameObjectsWithTag("SkillMenuSkillBut"); //новый массив для перебора кнопок линий умений
		foreach(GameObject thisSkillButton in skillsButtons) //перебираем все кнопки линий умений
		{
			thisSkillButton.transform.Find("Name").GetComponent<Text>().color = new Color(255f,266f,255f);
			thisSkillButton.transform.Find("UpgradeLevel").GetComponent<Text>().color = new Color(255f,266f,255f);
			thisSkillButton.transform.Find("UpgradePrice").GetComponent<Text>().color = new Color(255f,266f,255f); //сбрасываем цвет до белого
		}

		// Found by name across the whole scene, so only one object called "Skill"+lineNum should
		// be active.
		GameObject thisSkillButtonObject = GameObject.Find("Skill"+System.Convert.ToString(lineNum));
		thisSkillButtonObject.transform.Find("Name").GetComponent<Text>().color = new Color(255f,266f,0f); 
		thisSkillButtonObject.transform.Find("UpgradeLevel").GetComponent<Text>().color = new Color(255f,266f,0f);
		thisSkillButtonObject.transform.Find("UpgradePrice").GetComponent<Text>().color = new Color(255f,266f,0f); //меняем цет для выбранной линии умений на желтый
		// Relies on the price text written by updateSkillsLevelsAndPrices. If that text is stale,
		// the button state will be wrong.
		if(thisSkillButtonObject.transform.Find("UpgradePrice").GetComponent<Text>().text == gameControlScript.languageManager.GetTextValue("SkillsMenu.SkillMax")) //если нет следующего улучшения (вместо цены указано сообщение о максимуме)
		{
			addSkillpointButton.SetActive(false);
		}
		else {addSkillpointButton.SetActive(true);}
	}


	/// <summary>
	/// Buys one level of the selected line. It returns without saving when the line is already at
	/// maximum (price 0) or the balance is too low. Otherwise it removes the crystals, raises the
	/// level by one, saves, reports the achievement and redraws the screen.
	/// </summary>
	public void upgradeSkill()
	{
		// Stays 0 when selectedSkillLine matches no line in the group. In that case the group's
		// achievement call still runs, with 0 as the amount.
		int price = 0;
		if(skillsGroup == "Magic")
		{
			if(selectedSkillLine == 1) //если линия умений - магия skillMagicFireRate Magic.Skill1
			{
				price = gameSettingsScript.skillPricesMagicFireRate[gameControlScript.skillMagicFireRate]; //цена для следующего умения
				// A zero entry is the end-of-table marker, so a maxed line never charges crystals
				// or passes the array end.
				if(price == 0) //нет следующего уровня (значения в "массиве" недоступно)
				{
					return;
				}
				// Equal balance is enough; only a strictly larger price fails.
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				// Crystals are removed before the level is raised, and both happen before Save, so
				// the saved state holds the paid level together with the lower balance.
				gameControlScript.removeCoins(price); //снимаем монеты
				gameControlScript.skillMagicFireRate++; //увеличиваем на 1, указывая на следующий уровень умения в массиве умений
				gameControlScript.Save();
			}
			if(selectedSkillLine == 2)
			{
				price = gameSettingsScript.skillPricesMagicProjectileSpeed[gameControlScript.skillMagicProjectileSpeed];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillMagicProjectileSpeed++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 3)
			{
				price = gameSettingsScript.skillPricesMagicDamageHP[gameControlScript.skillMagicDamageHP];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillMagicDamageHP++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 4)
			{
				price = gameSettingsScript.skillPricesMagicSkill[gameControlScript.skillMagicSkill];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillMagicSkill++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 5)
			{
				price = gameSettingsScript.skillPricesMagicDamageArmor[gameControlScript.skillMagicDamageArmor];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillMagicDamageArmor++;
				gameControlScript.Save();
			}
			// Reached only after a completed purchase, because every failed path returns earlier.
			// The spent price is passed as the amount.
			gameControlScript.addAchievement(36,price); //начисляем достижение улучшения для умений мага, указываем потраченное количество монет для стоимости умения
		} //конец категории умений "маг"
		if(skillsGroup == "Tree")
		{
			if(selectedSkillLine == 1) //линия здоровье дерева
			{
				price = gameSettingsScript.skillPricesTreeHP[gameControlScript.skillTreeHP];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillTreeHP++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 2)
			{
				price = gameSettingsScript.skillPricesTreeRegen[gameControlScript.skillTreeRegen];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillTreeRegen++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 3)
			{
				price = gameSettingsScript.skillPricesTreeOnirsIncome[gameControlScript.skillTreeOnirsIncome];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillTreeOnirsIncome++;
				gameControlScript.Save();
			}
			gameControlScript.addAchievement(38,price); //начисляем достижение улучшения для умений Дерева, указываем потраченное количество монет для стоимости умения
		} // конец улучшения дерева
		if(skillsGroup == "Fair") 
		{
			if(selectedSkillLine == 1) //линия скорострельности феи
			{
				price = gameSettingsScript.skillPricesFairFireRate[gameControlScript.skillFairFireRate];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFairFireRate++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 2)
			{
				price = gameSettingsScript.skillPricesFairDamage[gameControlScript.skillFairDamage];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFairDamage++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 3)
			{
				price = gameSettingsScript.skillPricesFairCooldown[gameControlScript.skillFairCooldown];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFairCooldown++;
				gameControlScript.Save();
			}
			gameControlScript.addAchievement(39,price); //начисляем достижение улучшения для умений Феи, указываем потраченное количество монет для стоимости умения
		} // конец улучшения феи
		if(skillsGroup == "Fireball") 
		{
			if(selectedSkillLine == 1)
			{
				price = gameSettingsScript.skillPricesFireballDamageArmor[gameControlScript.skillFireballDamageArmor];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFireballDamageArmor++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 2)
			{
				price = gameSettingsScript.skillPricesFireballFireRate[gameControlScript.skillFireballFireRate];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFireballFireRate++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 3)
			{
				price = gameSettingsScript.skillPricesFireballSkill[gameControlScript.skillFireballSkill];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFireballSkill++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 4)
			{
				price = gameSettingsScript.skillPricesFireballSplashsize[gameControlScript.skillFireballSplashsize];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFireballSplashsize++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 5)
			{
				price = gameSettingsScript.skillPricesFireballDamageHP[gameControlScript.skillFireballDamageHP];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillFireballDamageHP++;
				gameControlScript.Save();
			}
			gameControlScript.addAchievement(37,price); //начисляем достижение улучшения для умений Фаерболла, указываем потраченное количество монет для стоимости умения
		} // конец линии фаерболла
		if(skillsGroup == "Nut") 
		{
			if(selectedSkillLine == 1)
			{
				price = gameSettingsScript.skillPricesNutExplosionSize[gameControlScript.skillNutExplosionSize];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillNutExplosionSize++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 2)
			{
				price = gameSettingsScript.skillPricesNutDamage[gameControlScript.skillNutDamage];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillNutDamage++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 3)
			{
				price = gameSettingsScript.skillPricesNutCooldown[gameControlScript.skillNutCooldown];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillNutCooldown++;
				gameControlScript.Save();
			}
			if(selectedSkillLine == 4)
			{
				price = gameSettingsScript.skillPricesNutHP[gameControlScript.skillNutHP];
				if(price == 0)
				{
					return;
				}
				if(price > gameControlScript.coins) //если не хватит на покупку, воспроизводим анимацию ошибки и выходим из метода
				{
					notEnoughCoins();
					return;
				}
				gameControlScript.removeCoins(price);
				gameControlScript.skillNutHP++;
				gameControlScript.Save();
			}
			gameControlScript.addAchievement(40,price); //начисляем достижение улучшения для умений Ореха, указываем потраченное количество монет для стоимости умения
		} // конец линии ореха

		// Redraw the prices first, then reselect the line, so the button check sees the new price
		// or the SkillMax text.
		updateSkillsLevelsAndPrices();
		selectSkillLine(selectedSkillLine);
	}


	/// <summary>
	/// Plays the "scale" trigger on the counter object as feedback for a failed purchase.
	/// </summary>
	public void notEnoughCoins()
	{
		GameObject.Find("OnirsCnt").GetComponent<Animator>().SetTrigger(Animator.StringToHash("scale"));
	}

	/// <summary>
	/// Escape returns to level selection. The crystal counter moves 5% of the remaining gap per
	/// frame, rounded up. From a gap of 1000 the step is 50; once the gap is 20 or less the step is
	/// 1. Rounding up means the step is never zero and never larger than the gap, so the counter
	/// stops exactly on the balance.
	/// </summary>
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) //перехват нажатия клавиши Escape (возврат к выбору уровня)
		{
			gotoMenu(selectLevelMenuPrefab);
		}
		bool onirsParticles = false;
		// Sound and particles play only while the counter goes down, which is when crystals are
		// spent.
		if(visualCoins!=gameControlScript.coins) //если отображаемое на экране количество монет отличается по числовому значению
		{
			int difference = Mathf.CeilToInt(Mathf.Abs(visualCoins - gameControlScript.coins)*0.05f); //скорость обновления значения на экране. 5% от разницы, округленное в большую  сторону
			if(visualCoins > gameControlScript.coins)
			{
				visualCoins = visualCoins - difference; //чтобы визуально было заметно менять значение не сразу, а постепенно (на 5% от разницы)
				// Играем звук монеты, если прошло не менее 0.1 секунды с прошлого воспроизведения
				if(lastOnirParticleSound + 0.1f < Time.time)
				{
					onirsParticlesAudioSource.PlayOneShot(onirsParticlesSound, Random.Range(0.8f,1.2f)*(gameControlScript.soundVolume/100f));
					lastOnirParticleSound = Time.time;
					onirsParticles = true;
					onirsParticlesEmitter.GetComponent<ParticleSystem>().Emit(3); //рисуем меньше частиц
				}

			}
			else
			{
				visualCoins = visualCoins + difference;
			}
			onirsCount.GetComponent<Text>().text = System.Convert.ToString(visualCoins); //обновление отображаемого значения количества монет
		}
		// Set every frame, so the shaking stops on the first frame without a new sound.
		GameObject.Find("OnirsCnt").GetComponent<Animator>().SetBool(Animator.StringToHash("shaking"),onirsParticles);
	}

	public void gotoMenu(GameObject menuPrefab)
	{
		topMenuControlScript.openMenu(menuPrefab);
	}



}
