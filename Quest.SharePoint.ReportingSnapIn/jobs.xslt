<?xml version="1.0" encoding="UTF-8"?>
<!-- The reporting and gathering job pages (ReportingSnapin builds the input): the top name,
     description and icon; the report types; a job's value pairs, its buttons (ids are menu
     command ids: 14561 modifies the job) with a refresh button, and its task list. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8" />
  <xsl:template match="/root">
    <html>
      <head>
        <title><xsl:value-of select="top/name" /></title>
      </head>
      <body background="{top/background}">
        <xsl:if test="top/icon"><img src="{top/icon}" alt="" /></xsl:if>
        <h1><xsl:value-of select="top/name" /></h1>
        <p><xsl:value-of select="top/description" /></p>
        <xsl:for-each select="types/type">
          <h2><img src="{icon}" alt="" /> <xsl:value-of select="name" /></h2>
          <p><xsl:value-of select="description" /></p>
          <p><xsl:value-of select="description2" /></p>
          <p><xsl:value-of select="description3" /></p>
          <p><xsl:value-of select="description4" /></p>
        </xsl:for-each>
        <xsl:for-each select="pares">
          <div>
            <xsl:for-each select="pressbuttons/pressbutton">
              <button id="{@id}"><xsl:value-of select="@id" /></button>
            </xsl:for-each>
            <button id="btnRefresh">Refresh</button>
          </div>
          <table>
            <xsl:for-each select="pare">
              <tr><td><xsl:value-of select="name" /></td><td><xsl:value-of select="value" /></td></tr>
            </xsl:for-each>
          </table>
          <xsl:for-each select="list/content">
            <table>
              <tr>
                <xsl:for-each select="columns/*"><th><xsl:value-of select="." /></th></xsl:for-each>
              </tr>
              <xsl:for-each select="items/item">
                <tr>
                  <td><img src="{icon}" alt="" /></td>
                  <xsl:for-each select="param"><td><xsl:value-of select="." /></td></xsl:for-each>
                </tr>
              </xsl:for-each>
            </table>
          </xsl:for-each>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
