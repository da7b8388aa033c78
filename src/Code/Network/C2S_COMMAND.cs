/*
 * Client-to-server command codes, assigned explicit hex values rather than sequential ones.
 */
using UnityEngine;
using GNET;

namespace C2S
{
    public enum C2S_COMMAND
    {
        PLAYER_MOVE = 0x1,  // 移动      

        TASK_NOTIFY = 0x16,                    // 任务通告

        PLAYER_SKILL_MOVE = 0x74,  // 技能方式移动
    };
}
