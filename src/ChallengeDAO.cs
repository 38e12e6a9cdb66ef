using System;
using System.Collections.Generic;

/// <summary>
/// Retos: tickets por partida, cuántos salen de cada tipo y cada cuánto, peso de cada coche, zonas y premios del trile.
/// </summary>
[Serializable]
public class ChallengeDAO {
    [Serializable]
    public class ChallengeBO {
        public int challenge_id;
        public int cluster;                 // Zona del mapa del reto
        public Prize[] prizes_first_time;   // Premios del trile la primera vez que se completa
        public Prize[] prizes;
    }

    [Serializable]
    public class ChargeBO {
        public ChallengeInfo.typeCharge type;
        public int number;
    }

    [Serializable]
    public class CarWeightBO {
        public int car_id;
        public float weight;
    }

    public int tickets_spend;
    public float time_between_charge;       // Cada cuánto se renuevan los retos (s)
    public float time_between_reroll;       // Cada cuánto se puede volver a tirar el premio (s)
    public ChargeBO[] charges;
    public CarWeightBO[] car_weights;
    public ChallengeBO[] challenges;

    public int GetTicketsSpendByChallenge()
    {
        return tickets_spend;
    }

    public float GetTimeBetweenChargeChallenges()
    {
        return time_between_charge;
    }

    public float GetTimeBetweenChargeReRoll()
    {
        return time_between_reroll;
    }

    public int GetNumberOfChallengesByType(ChallengeInfo.typeCharge type)
    {
        return Array.Find(charges, x => x.type == type).number;
    }

    // Probabilidad de que se pida cada coche en un reto
    public float[] GetCarWeight(CarInfo[] cars)
    {
        float[] weights = new float[cars.Length];
        for (int i = 0, end = cars.Length; i < end; i++)
        {
            weights[i] = Array.Find(car_weights, x => x.car_id == cars[i].ID).weight;
        }
        return weights;
    }

    public Prize[] GetThimblerigPrizeById(int challengeID, bool isFirstTimeCompleted)
    {
        ChallengeBO challenge = Array.Find(challenges, x => x.challenge_id == challengeID);
        if (challenge == null)
            return new Prize[0];
        return isFirstTimeCompleted ? challenge.prizes_first_time : challenge.prizes;
    }

    public int GetClustersLength()
    {
        List<int> clusters = new List<int>();
        foreach (ChallengeBO challenge in challenges)
        {
            if (challenge.cluster > 0 && !clusters.Contains(challenge.cluster))
                clusters.Add(challenge.cluster);
        }
        return clusters.Count;
    }

    public int GetClusterByChallenge(int challengeID)
    {
        ChallengeBO challenge = Array.Find(challenges, x => x.challenge_id == challengeID);
        return challenge != null ? challenge.cluster : 0;
    }
}
