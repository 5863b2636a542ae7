<?xml version="1.0" encoding="UTF-8"?>
<!-- The details and overview report pages, and a saved report (ReportingSnapin builds the input
     through the statistics reports' ReportManager). The virtual server list cbServers and its
     button pick the server the report is filtered for; a saved report (ForSave 1) names it instead
     and takes its pictures from ImagesFolder beside the file. While the gathering task runs
     (TaskRunning 1) there is no data. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8" />
  <xsl:param name="Title" />
  <xsl:param name="TaskRunning" select="0" />
  <xsl:param name="GTaskInvalid" select="0" />
  <xsl:param name="showDateRange" />
  <xsl:param name="ForSave" select="0" />
  <xsl:param name="ImagesFolder" select="'Images'" />
  <xsl:param name="overflow" select="'auto'" />
  <xsl:param name="selectedServer" />
  <xsl:variable name="images">
    <xsl:choose>
      <xsl:when test="$ForSave = 1"><xsl:value-of select="$ImagesFolder" /></xsl:when>
      <xsl:otherwise>Images</xsl:otherwise>
    </xsl:choose>
  </xsl:variable>
  <xsl:template match="/root">
    <html>
      <head>
        <title><xsl:value-of select="$Title" /></title>
      </head>
      <body style="overflow:{$overflow}">
        <img src="{$images}/Reports-37x37.gif" alt="" />
        <h1><xsl:value-of select="$Title" /></h1>
        <p><xsl:value-of select="localization/company" />, <xsl:value-of select="localization/date" /></p>
        <xsl:if test="$TaskRunning = 1">
          <p>The gathering job is running: the report is shown when it has finished.</p>
          <xsl:if test="$GTaskInvalid = 1"><p>A gathering task of the job failed.</p></xsl:if>
        </xsl:if>
        <xsl:for-each select="filters/virtualservers">
          <p>
            <xsl:value-of select="localization/name" />
            <select id="cbServers">
              <option value=""></option>
              <xsl:for-each select="value">
                <option value="{@id}">
                  <xsl:if test="@selected = 'True'"><xsl:attribute name="selected">selected</xsl:attribute></xsl:if>
                  <xsl:value-of select="." />
                </option>
              </xsl:for-each>
            </select>
            <button id="btnReport"><xsl:value-of select="/root/localization/filter" /></button>
          </p>
        </xsl:for-each>
        <xsl:if test="$ForSave = 1 and $selectedServer != ''">
          <p><xsl:value-of select="localization/server" />: <xsl:value-of select="$selectedServer" /></p>
        </xsl:if>
        <xsl:for-each select="virtualservers/virtualserver-details">
          <h2><img src="{$images}/server.gif" alt="" /><xsl:text> </xsl:text><xsl:value-of select="initial/value" /> (<xsl:value-of select="initial/url" />)</h2>
          <table>
            <xsl:for-each select="pares/pare">
              <tr><td><xsl:value-of select="name" /></td><td><xsl:value-of select="value" /></td></tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
        <xsl:for-each select="virtualserver">
          <h2><img src="{$images}/server.gif" alt="" /><xsl:text> </xsl:text><xsl:value-of select="name" /> (<xsl:value-of select="url" />) <xsl:value-of select="size" /></h2>
          <xsl:for-each select="sites">
            <h3><xsl:value-of select="localization/name" />: <xsl:value-of select="name" /><xsl:text> </xsl:text><xsl:value-of select="size" /></h3>
            <table>
              <tr>
                <xsl:for-each select="site[1]/localization/*"><th><xsl:value-of select="." /></th></xsl:for-each>
              </tr>
              <xsl:for-each select="site">
                <tr>
                  <xsl:for-each select="*[not(self::localization)]"><td><xsl:value-of select="." /></td></xsl:for-each>
                </tr>
              </xsl:for-each>
            </table>
          </xsl:for-each>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
