/*
 * Sets up a fight test scene, then offers an on-screen panel for swapping spell runes. On Start it
 * initialises game data, places the hero at a fixed point, opens the GuanQiaUI root and the fight
 * button window, installs four spells on the hero and spawns monster 4001 on top of the hero. Each
 * OnGUI pass draws twelve rune buttons and one atlas button. A rune button makes a single rune the
 * only rune of spell 1001.
 */
using UnityEngine;
using System;

public class HKZSSFightSceneGUIMenu : MonoBehaviour {
    private int addMonsterId = 0;
    private static Action cgh;
    void Start() {
        // Init gets an empty completion callback, and the following steps run as soon as Init
        // returns, not from that callback.
        HKSingletonMonoBehaviour<HKGameDataInit>.GetInstance().Init(() => { });
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().HeroEnterMap(new Vector3(-310.6f, 0, 16.8f));
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI, true);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton, false);
        // These spell ids are installed on the hero one by one, and 1001 is the spell whose runes
        // the buttons below replace.
        int[] ids = {1001, 1002, 1003, 1005};
        foreach (int i in ids) {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.InstallSpellDataById(i);
        }
        // The monster starts at the hero's current position, and the returned reference is kept in
        // monsterL.
        monsterL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(4001, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position, 
            Vector3.zero, -1, true);
    }

    HKSpriteMonsterL monsterL;

    /// <summary>
    /// Buttons sit in two rows of 100x50 cells: the first row at y=50 starting at x=50, the second
    /// at y=100 starting at x=0. GUI.Button returns true only on the pass where it was clicked, so
    /// each branch runs once per click.
    /// </summary>
    void OnGUI() {
        // Clearing before adding leaves spell 1001 with exactly one rune. The buttons map to rune
        // ids 1001 to 1012 in order, so 残忍 sets the list to [1009].
        if(GUI.Button(new Rect(50,50,100,50), "深砍")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1001);
        }
        if(GUI.Button(new Rect(150,50,100,50), "吸血")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1002);
        }
        if(GUI.Button(new Rect(250,50,100,50), "愤怒")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1003);
        }
        if(GUI.Button(new Rect(350,50,100,50), "弱化")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1004);
        }
        if(GUI.Button(new Rect(450,50,100,50), "战意")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1005);
        }
        if (GUI.Button(new Rect(550, 50, 100, 50), "忍耐")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1006);
        }
        if (GUI.Button(new Rect(650, 50, 100, 50), "寒冰")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1007);
        }
        if (GUI.Button(new Rect(0, 100, 100, 50), "战吼")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1008);
        }
        if (GUI.Button(new Rect(100, 100, 100, 50), "残忍")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1009);
        }
        if (GUI.Button(new Rect(200, 100, 100, 50), "突进")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1010);
        }
        if (GUI.Button(new Rect(300, 100, 100, 50), "致残")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1011);
        }
        if (GUI.Button(new Rect(400, 100, 100, 50), "狂热")) {
            HKSpellDataL spellDataL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetSpellDataById(1001);
            spellDataL.Data.RunesList.Clear();
            spellDataL.Data.RunesList.Add(1012);
        }
        // Loads an atlas by its resource path, and the returned atlas is not kept here.
        if(GUI.Button(new Rect(500,100,100,50), "加载图集")) {
            HKAtlasManager.GetAtlas("HKAtlas/Atlas_CommonUI/HKAtlas_CommonUI");
        }
    }
}
