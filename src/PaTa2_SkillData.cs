/*
 * Holds one skill's numbers and display text, plus the GameObject that shows it: damage, attack
 * interval, duration, cooldown and remaining cooldown, level, ID, icon key, name and description.
 * Every property reads or writes its backing field directly, with no checks, copies or derived
 * values, so whoever fills the object must keep any range or link between fields.
 */
using SOLMEREN.NewPaTa;
using UnityEngine;
public class PaTa2_SkillData
{
    /// <summary>
    /// 攻击频率，秒
    /// </summary>
	private float attackFrequency;

    /// <summary>
    /// 攻击造成的伤害值
    /// </summary>
    private float attackDamage;

    /// <summary>
    /// 技能id
    /// </summary>
	private PataExpType skillID;

    /// <summary>
    /// 技能图标，读资源组中的
    /// </summary>
    private string skillIcon;

    /// <summary>
    /// 技能描述文本
    /// </summary>
	private string description;

    /// <summary>
    /// 技能名称
    /// </summary>
    private string name;

    /// <summary>
    /// 技能持续时间:最低1s且为攻速倍数
    /// </summary>
    private float durationTime;

    /// <summary>
    /// 技能CD，CD+释放时间=cd；
    /// </summary>
    private int coolTime;

    /// <summary>
    /// CD剩余时间
    /// </summary>
    private int coolRemain;

    /// <summary>
    /// 技能等级
    /// </summary>
    private int level;

    /// <summary>
    ///技能示范者
    /// </summary>
    [HideInInspector]
    public GameObject Owner = null;

    public float AttackFrequency
    {
        get
        {
            return attackFrequency;
        }

        set
        {
            attackFrequency = value;
        }
    }

    public float AttackDamage
    {
        get
        {
            return attackDamage;
        }

        set
        {
            attackDamage = value;
        }
    }

    /// <summary>
    /// Typed as PataExpType, so skill IDs are values of that enum rather than plain numbers.
    /// </summary>
    public PataExpType SkillID
    {
        get
        {
            return skillID;
        }

        set
        {
            skillID = value;
        }
    }

    public string SkillIcon
    {
        get
        {
            return skillIcon;
        }

        set
        {
            skillIcon = value;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }

        set
        {
            description = value;
        }
    }

    /// <summary>
    /// The setter stores any value as given; the one-second minimum and the multiple of the attack
    /// interval described on the field are not enforced here.
    /// </summary>
    public float DurationTime
    {
        get
        {
            return durationTime;
        }

        set
        {
            durationTime = value;
        }
    }

    public int CoolTime
    {
        get
        {
            return coolTime;
        }

        set
        {
            coolTime = value;
        }
    }

    /// <summary>
    /// A plain int like CoolTime; nothing in this class counts it down or bounds it by CoolTime, so
    /// callers must update it.
    /// </summary>
    public int CoolRemain
    {
        get
        {
            return coolRemain;
        }

        set
        {
            coolRemain = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }

        set
        {
            level = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }
}
