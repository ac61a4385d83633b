/*
 * Upgrade items whose load applies an effect to the unit on MapController.instance.player. The
 * base load does nothing. Subclasses add a CharacterAttribute modifier, heal a fixed 10000 points,
 * or raise ammunition, shorten reload and can swap the effect prefab of every gun skill.
 */
using UnityEngine;
using cityFighter;

public class UpgradeItem : MonoBehaviour {

    public string desc;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public virtual void load()
    {

    }
}

public class UpgradeItem_AttriModify : UpgradeItem
{
    public cityFighter.CharacterAttribute modifyAttri;

    public override void load()
    {
        Unit unit = MapController.instance.player.transform.GetComponent<Unit>();
        unit.attri.add(modifyAttri);

        //-- 修改角色屬性後，檢查hp是否超過要重設為當前血量
        unit.Heal(0);
    }
}

public class UpgradeItem_RestoreHP : UpgradeItem
{
    public override void load()
    {
        Unit unit = MapController.instance.player.transform.GetComponent<Unit>();
        unit.Heal(10000);
    }
}

public class UpgradeItem_SkillModify : UpgradeItem
{
    public int addAmmunQty = 1;
    public float reduceReloadTime = 0;
    public GameObject specialEffect = null;

    public override void load()
    {
        Unit unit = MapController.instance.player.transform.GetComponent<Unit>();
        for (int count = 0; count < unit.skillArraryObj.Count; count++)
        {
            // Entries without Skill_Guns are skipped.
            GameObject obj = unit.skillArraryObj[count] as GameObject;
            Skill_Guns gun = obj.transform.GetComponent<Skill_Guns>();
            if (gun != null)
            {
                // Both limit and current ammo rise, so the added rounds can be used at once.
                gun.ammunLimit += addAmmunQty;
                gun.ammun += addAmmunQty;
                gun.reloadTime -= reduceReloadTime;
                // The reload still in progress is shortened by the same amount as the full reload.
                gun.reloadTimeRemain -= reduceReloadTime;

                if (specialEffect != null)
                {
                    // The effect prefab is replaced only when one is set.
                    gun.skillEffectPrefab = specialEffect;
                }
            }
        }
        base.load();
    }

}
