public delegate void GasTationCollected(string gasStationId);
