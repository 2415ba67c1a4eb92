namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// The base styles the base constructor builds and the copy constructor copies;
    /// the Inner members hand them out.
    /// </summary>
    private readonly Style lby;
    private readonly Style lbz;
    private readonly Style lca;
    private readonly Style lcb;
    private readonly Style lcc;
    private readonly Style lcd;
    private readonly Style lce;
    private readonly Style lcf;
    private readonly Style lcg;
    private readonly Style lch;
    private readonly Style lci;
    private readonly Style lcj;
    private readonly Style lck;
    private readonly Style lcl;
    private readonly Style lcm;
    private readonly Style lcn;
    private readonly Style lco;
    private readonly Style lcp;
    private readonly Style lcq;
    private readonly Style lcr;
    private readonly Style lcs;
    private readonly Style lct;
    private readonly Style lcu;
    private readonly Style lcv;
    private readonly Style lcw;
    private readonly Style lcx;
    private readonly Style lcy;
    private readonly Style lcz;
    private readonly Shadow lda;
    private readonly Shadow ldb;
    private readonly Shadow ldc;
    private readonly Shadow ldd;
    private readonly Shadow lde;
    private readonly Style ldf;
    private readonly Style ldg;
    private readonly Style ldh;
    private readonly Style ldi;
    private readonly Style ldj;
    private readonly Style ldk;
    private readonly Style ldl;
    private readonly Style ldm;
    private readonly Style ldn;
    private readonly TabBarBadgeStyle ldo;
    private readonly TextStyle ldp;
    private readonly TextStyle ldq;
}
