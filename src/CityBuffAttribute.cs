/*
 * Stores buff values for a city. UpdataValue picks the field from an EPlayerRune id, and an id
 * without a case is ignored. The two scale fields and the success rate and monster energy fields
 * keep the raw value. The two flat training fields take valueAdd. The other fields read value in
 * units of one ten-thousandth and keep either that fraction or a multiplier built around 1.
 */
using System.Collections.Generic;
using UnityEngine;


   /// <summary>
   /// 所有和属性buff相关的数值
   /// </summary>
   public class CityBuffAttribute
   {

      /// <summary>
      /// 军队训练buff
      /// </summary>
      public int army_train_scale { get; set; }
      /// <summary>
      /// Filled only from valueAdd, by the ArmyTrainAdd case.
      /// </summary>
      public long army_train { get; set; }


      /// <summary>
      /// 陷阱buff
      /// </summary>
      public int trap_build_scale { get; set; }
      /// <summary>
      /// Filled only from valueAdd, by the TrapTrainAdd case.
      /// </summary>
      public long trap_build { get; set; }

      public int Special_Success_Rati { get; set; } //特殊兵种buff
      public int Monster_Energy_Down { get; set; }  //野怪能量消耗buff
      public float Hero_Energy_Down { get; set; }  // 英雄能量消耗减少buff
      public float Tribe_Energy_Down { get; set; } //蛮族能量消耗buff
      public float Weright_Added { get; set; }  //负重
      public float Hire_Tribe_Cost_Down { get; set; } //雇佣蛮族花费减少
      public float Relic_Attr_Add { get; set; }   //属性加成
      public float Relic_Attr_Gold_Add { get; set; } //金币加成
      public float Relic_Attr_People_Add { get; set; } //人口加成
      public float AmryLowe { get; set; }//军队等级跳过所需魔能
      public float TrapLowe { get; set; }//陷阱等级跳过所需魔能

      /// <summary>
      /// 其余军队建造buff
      /// </summary>
      public Dictionary<string,float> CreatAmryLower = new Dictionary<string,float>();

      /// <summary>
      /// 更新到对应的buf值
      /// </summary>
      /// <param name="attId"></param>
      /// <param name="value"></param>
      /// <param name="valueAdd"></param>
      public void UpdataValue(int attId , int value,long valueAdd)
      {

         switch (attId)
         {
            case (int)EPlayerRune.ArmyTrain:  //军队训练加成增幅
                // The raw value is stored unscaled, unlike most cases below.
                army_train_scale = value;
               break;
            case (int)EPlayerRune.TrapTrain: //陷阱训练增幅
               trap_build_scale = value;
               break;
            case (int)EPlayerRune.SpecialSuccessRate: //特殊兵种
                Special_Success_Rati = value;
               break;
            case (int)EPlayerRune.MonsterEnergyDown: //野怪能量消耗
                Monster_Energy_Down = value;
               break;
            case (int)EPlayerRune.WugtAdd:  //战士负重
                // Stored as a multiplier: a value of 2500 gives 1 + 0.25 = 1.25.
                Weright_Added = 1 + (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.ArmyTrainAdd: //军队训练写上直接加
               // This case ignores value and stores the flat amount.
               army_train = valueAdd;
               break;
            case (int)EPlayerRune.TrapTrainAdd: //训练陷阱
               trap_build = valueAdd;
               break;
            case (int)EPlayerRune.HeroEnergyDown:  //点击英雄能量减少
               // Stored as a fraction: a value of 1500 gives 0.15.
               Hero_Energy_Down = (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.TaoriEnergyDown:  //点击蛮族能量消耗
               Tribe_Energy_Down = (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.HireTribeDown: //雇佣土著花费减少
               // Stored as a cost multiplier that goes down as the value rises: 2000 gives 1 - 0.2
               // = 0.8.
               Hire_Tribe_Cost_Down = 1 - (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.RuneAoting: //奥听遗物加成
               // Same multiplier form as the weight case: 500 gives 1.05.
               Relic_Attr_Add = 1 + (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.RuneGold:  //金币遗物加成
               Relic_Attr_Gold_Add = 1 + (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.RunePopu:  //人口遗物加成
               Relic_Attr_People_Add = 1 + (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.MagicJlLow:  //军队魔能跳级减少
               AmryLowe = (float)value * 0.0001f;
               break;
            case (int)EPlayerRune.MagicTrapLow: //陷阱魔能跳过
               TrapLowe = (float)value * 0.0001f;
               break;
         }
         
      }

      /// <summary>
      /// 更新配兵魔能消耗减少值
      /// </summary>
      /// <param name="key"></param>
      /// <param name="value"></param>
      public void UpdataArmyLower(string key , int value)
      {
         // Replaces any earlier value for the key; 500 is stored as 0.05.
         CreatAmryLower[key] = (float)value * 0.0001f;
      }
   }
