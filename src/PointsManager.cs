/*
 * Holds the player's point total, which AddPoints keeps non-negative and saves after every change.
 */
using UnityEngine;

public class PointsManager : ELSingleton<PointsManager> {
     private int points;
     
     public int Points {
          get { return points; }
          // The setter neither clamps nor saves.
          set { points = value; }
     }
     
     public void AddPoints(int aPoints) {
          points += aPoints;
          if (points < 0) {
               points = 0;
          }
          ELSingleton<ApplicationSettings>.Instance.Save(false);
     }
}
