/*
 * Names the kinds of pooled objects, bracketed by begin and end markers.
 */
using UnityEngine;

//用来创建各种对象池对象的类型
public enum GamePool
{
    GamePoolBegin = 0,
    Tuolaji,                    //拖拉机
    ChatBubble,                 //聊天气泡
    GamePoolEnd
}
