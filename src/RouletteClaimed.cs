public delegate void RouletteClaimed();
