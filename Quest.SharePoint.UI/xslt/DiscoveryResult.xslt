<?xml version="1.0" encoding="utf-8"?>
<!-- The discovery report: the search's scope and totals, the servers reached with their
     virtual servers, and the servers that failed with the reason. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/root">
    <html>
      <head><title><xsl:value-of select="DiscoveryResults/@Name" /></title></head>
      <body>
        <xsl:apply-templates select="DiscoveryResults" />
        <xsl:apply-templates select="SucceedServers" />
        <xsl:apply-templates select="FailedServers" />
      </body>
    </html>
  </xsl:template>

  <xsl:template match="DiscoveryResults">
    <h2><xsl:value-of select="@Name" /></h2>
    <table border="0">
      <xsl:for-each select="*">
        <tr><td><b><xsl:value-of select="@Name" /></b></td><td><xsl:value-of select="." /></td></tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <xsl:template match="SucceedServers">
    <h3><xsl:value-of select="@Name" /> (<xsl:value-of select="@Count" />)</h3>
    <p><xsl:value-of select="@Title" /></p>
    <table border="1" cellspacing="0" cellpadding="3">
      <tr>
        <th><xsl:value-of select="ComputerNameTitle" /></th>
        <th><xsl:value-of select="CredentialsTitle" /></th>
        <th><xsl:value-of select="VirtualServersTitle" /></th>
      </tr>
      <xsl:for-each select="Server">
        <tr>
          <td><xsl:value-of select="@ServerName" /></td>
          <td><xsl:value-of select="@User" /></td>
          <td>
            <xsl:for-each select="VirtualServers/VirtualServer">
              <a href="{Url}"><xsl:value-of select="Name" /></a><br />
            </xsl:for-each>
          </td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <xsl:template match="FailedServers">
    <h3><xsl:value-of select="@Name" /> (<xsl:value-of select="@Count" />)</h3>
    <p><xsl:value-of select="@Title" /></p>
    <table border="1" cellspacing="0" cellpadding="3">
      <tr><th><xsl:value-of select="@ComputerName" /></th><th><xsl:value-of select="@FailureReson" /></th></tr>
      <xsl:for-each select="FailedServer">
        <tr><td><xsl:value-of select="@Name" /></td><td><xsl:value-of select="FailureReason" /></td></tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
