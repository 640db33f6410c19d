/*
 * Serializable holder for session counters and flags, with no logic.
 */
using System;

[Serializable]
public class CommonSettings
{
    public int session;
   
    public bool firstSession;
    
    public int lastVisibleConferences;
}
