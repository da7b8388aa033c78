/*
 * Bit flags for a player movement step. Every nonzero member is a distinct power of two, so
 * several can be combined with bitwise OR; for example, RUN with DIR_DIFF is 0xA00. GP_MOVE_NONE
 * is zero, meaning no flag is set.
 */
using UnityEngine;
using GNET;
using System;


[Flags]
public enum GP_MOVE_FLAG
    {
        GP_MOVE_NONE = 0x00,    // 第一次进入游戏时初始化为此值
        GP_MOVE_NO_OPERATE = 0x20,  // 是否为本次同步处理的最后一条(此标志目前无意义)
        GP_MOVE_NORMAL_SHIFT = 0x10,    // 按住左键，而普通方式移动玩家
        GP_MOVE_STOP = 0x40, // 停止
        GP_MOVE_WALK      = 0x80,      // 缓慢行走
        GP_MOVE_POS_NOTIFY = 0x100,                        // 大位置通知,当移动量超过一定长度，需通知其他玩家
        GP_MOVE_RUN = 0x200, // RUN状态
        GP_MOVE_KNOCKBACK = 0x400,  // 由于被击飞等原因引起的移动
        GP_MOVE_DIR_DIFF = 0x800,  // 方向需要变化
        GP_MOVE_SHIFT_LEFT = 0x1000,   // 移动到最左边，用于加速视角
        GP_MOVE_EXTRA_SYNCPOS = 0x2000,    // 需要在签名包携带一份额外的坐标信息，主要是为了实现uint32版坐标
        GP_MOVE_SHIFT_RIGHT = 0x4000,  // 移动到最右边，用于加速视角
    };
