/// <summary>
/// Callback signature that receives the purchased package's sku id string.
/// </summary>
public delegate void OnPurcasePackageSuccess(string skuId);
