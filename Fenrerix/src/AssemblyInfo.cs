using System;
using System.Reflection;

public class AssemblyInfo
{
  //The type needed to extract the attribbutes
  private Type myType;
  public AssemblyInfo()
  {
    myType = typeof( Fenrerix.ProblemListForm );
  }
  public string AsmName
  {
    get
    {
      return myType.Assembly.GetName().Name.ToString();
    }
  }
  public string AsmFQName
  {
    get
    {
      return myType.Assembly.GetName().FullName.ToString();
    }
  }
  public string CodeBase
  {
    get
    {
      return myType.Assembly.CodeBase;
    }
  }
  public string Copyright
  {
    get
    {
      Type atype = typeof( System.Reflection.AssemblyCopyrightAttribute );
      Object[] attributes = myType.Assembly.GetCustomAttributes( atype, false );
      AssemblyCopyrightAttribute aInfo =
        (AssemblyCopyrightAttribute)attributes[0];
      return aInfo.Copyright;
    }
  }
  public string Company
  {
    get
    {
      Type atype = typeof( System.Reflection.AssemblyCompanyAttribute );
      Object[] attributes = myType.Assembly.GetCustomAttributes( atype, false );
      AssemblyCompanyAttribute aInfo = (AssemblyCompanyAttribute)attributes[0];
      return aInfo.Company;
    }
  }
  public string Description
  {
    get
    {
      Type atype = typeof( System.Reflection.AssemblyDescriptionAttribute );
      Object[] attributes = myType.Assembly.GetCustomAttributes( atype, false );
      AssemblyDescriptionAttribute aInfo =
        (AssemblyDescriptionAttribute)attributes[0];
      return aInfo.Description;
    }
  }
  public string Product
  {
    get
    {
      Type atype = typeof( System.Reflection.AssemblyProductAttribute );
      Object[] attributes = myType.Assembly.GetCustomAttributes( atype, false );
      AssemblyProductAttribute aInfo = (AssemblyProductAttribute)attributes[0];
      return aInfo.Product;
    }
  }
  public string Title
  {
    get
    {
      Type atype = typeof( System.Reflection.AssemblyTitleAttribute );
      Object[] attributes = myType.Assembly.GetCustomAttributes( atype, false );
      AssemblyTitleAttribute aInfo = (AssemblyTitleAttribute)attributes[0];
      return aInfo.Title;
    }
  }
  public string Version
  {
    get
    {
      return myType.Assembly.GetName().Version.ToString();
    }
  }
}
