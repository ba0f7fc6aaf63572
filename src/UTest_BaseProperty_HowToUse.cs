/*
 * Demonstrates the sprite property API through two IMGUI buttons. The first binds a loaded monster
 * record to a test sprite, then reads, writes and template-reads its properties. The second
 * registers change listeners, triggers them by setting values, and then removes the move_speed
 * listeners. Start prepares the global event dispatcher and the record that both buttons bind.
 */
using UnityEngine;
using jaldatec.events;

public class UTest_BaseProperty_HowToUse : MonoBehaviour
{
    private HKSpriteData spriteData;

    private void Start()
    {
        // Creates the shared dispatcher only when none exists, so one set up elsewhere stays in
        // place.
        if (HKApplicationEvent.eventDispatcher == null)
        {
            HKApplicationEvent.eventDispatcher = new EventDispatcher();
        }
        HKTableMonsterModel spriteConfigManager = Resources.Load<HKTableMonsterModel>("DataBaseTables/monster_model");
        // spriteData stays null when the table is missing or empty, and the first button then
        // skips binding.
        if (spriteConfigManager != null && spriteConfigManager.Datas.Count > 0)
        {
            spriteData = spriteConfigManager.Datas[0];
        }
    }

    private void OnGUI()
    {
        if (GUILayout.Button("UTest_DynamicProperties"))
        {
            UTest_SpriteL utest = new UTest_SpriteL();
            //1 Bind （可以存放对象，列表面板等）
            if (spriteData != null)
            {
                utest.BindAllField(spriteData);
            }
            //2 Get
            string name_m_name_origin = utest.GetProperty<string>("m_name"); //string
            HKDebug.Log("first get name ，m_name = " + name_m_name_origin);


        //配表数据，基础属性如下
        float move_speed_origin_property = utest.GetProperty<float>("move_speed"); // float
        HKDebug.Log("first get move speed，move_speed = " + move_speed_origin_property);

        //3 Set
        utest.SetProperty<float>("move_speed", 100);
        move_speed_origin_property = utest.GetProperty<float>("move_speed");
        HKDebug.Log("modify after, move_speed = " + move_speed_origin_property);

 
        //4 如果是基础属性不想通过实例修改，可以通过isGetTemplate参数来获取模板数据，进行获取
        move_speed_origin_property = utest.GetProperty<float>("move_speed", true);
        HKDebug.Log("template data, move_speed = " + move_speed_origin_property);

        //获取类类型的对象
        HKSpriteResistance resist = utest.GetProperty<HKSpriteResistance>("local_sprite_resistance");
        HKDebug.Log("ResistanceHit = " + resist.ResistanceHit);
        }

        if (GUILayout.Button("UTest_PropertyListener"))
        {
            //UTest_PropertyListener
            UTest_SpriteL utest2 = new UTest_SpriteL();

            utest2.BindAllField(spriteData);

            //建立监听
            utest2.AddPropertyChagneListener<float>("move_speed", (f, f1) => { HKDebug.Log("utest2 = 接收到字段更新 = " + f + "=>" + f1); })
                .AddPropertyChagneListener<float>("move_speed", (f, f1) => { HKDebug.Log("utest2 = 接收到字段更新 = " + f + "=>" + f1); })
                .AddPropertyChagneListener<string>("m_name", (f, f1) => { HKDebug.Log("utest2 = 接收到字段更新 = " + f + "=>" + f1); });
            //触发监听
            utest2.SetProperty<float>("move_speed", 20);
            // A second set on the same field, so the listeners receive a change from the value the
            // first set left.
            utest2.SetProperty<float>("move_speed", 50);

            //移除监听
            utest2.RemovePropertyChangeListener("move_speed");

            //监听方法不起作用
            utest2.SetProperty<float>("move_speed", 100);

            // Only move_speed was removed, so the m_name listener registered above is still in
            // place for this set.
            utest2.SetProperty<string>("m_name", "骷髅王子");
        }
    }
}
