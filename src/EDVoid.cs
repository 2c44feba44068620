// The maker's callback delegates: void(), void(float), void(int).
public delegate void ED_Void();

public delegate void ED_Void_F(float value);

public delegate void ED_Void_I(int value);
