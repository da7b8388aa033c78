/*
 * Camera modes numbered from EMPTY (0) upward; CAMERAMODE_NUM equals the count of modes before it.
 */
using UnityEngine;

public enum CameraModeType
{
    EMPTY = 0x0,

    LOGIN,
    
    NORMAL,
    
    TRACE_TORPEDO,
    
    TRACE_FIRE,
    
    TOPVIEW,
	
	PLANE,
	
	PREVIEW,
    
    CAMERAMODE_NUM
}
